/*
 * Maps the creditor and its lookup entities. Each lookup table is keyed by its code, BancEmpresa
 * and Compte by company plus code, and the creditor by company plus creditor code, with a unique
 * index on its Guid. The creditor's code columns become optional foreign keys into the tables they
 * name, and two of them point into Pais.
 */
using Microsoft.EntityFrameworkCore;
using MyApp.Domain.Entities;

namespace MyAppExt.Db.Contexts;

/// <summary>
/// The creditors and the lookup tables they point at. Every navigation is optional, and the host's
/// connection leaves foreign keys unenforced (SQLite: "Foreign Keys=False"), so placeholder and
/// empty codes save, and a navigation stays null when no row has its code.
/// </summary>
public class ExtendedAppDbContext : DbContext
{
    public ExtendedAppDbContext(DbContextOptions<ExtendedAppDbContext> options) : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<Pais>().HasKey(p => p.CodiPais);
        modelBuilder.Entity<Moneda>().HasKey(m => m.CodiMoneda);
        modelBuilder.Entity<FormaPago>().HasKey(f => f.CodiFormaPago);
        modelBuilder.Entity<ModalitatIva>().HasKey(m => m.CodiModalitatIva);
        // Without ValueGeneratedNever, an int key would be treated as store-generated by
        // convention; with it, given codes such as 1 and 2 in the seed are stored as they are. The
        // same applies to the two keys below.
        modelBuilder.Entity<ModalitatIva>().Property(m => m.CodiModalitatIva).ValueGeneratedNever();
        modelBuilder.Entity<Banc>().HasKey(b => b.CodiBanc);
        modelBuilder.Entity<BancEmpresa>().HasKey(b => new { b.CodiEmpresa, b.CodiBancEmpresa });
        modelBuilder.Entity<SiiIdType>().HasKey(s => s.CodiSiiIdType);
        modelBuilder.Entity<TipusCreditor>().HasKey(t => t.CodiTipusCreditor);
        modelBuilder.Entity<TipusCreditor>().Property(t => t.CodiTipusCreditor).ValueGeneratedNever();
        modelBuilder.Entity<Compte>().HasKey(c => new { c.CodiEmpresa, c.CodiCompte });
        modelBuilder.Entity<Parametre>().HasKey(p => p.CodiParametre);
        modelBuilder.Entity<Parametre>().Property(p => p.CodiParametre).ValueGeneratedNever();

        modelBuilder.Entity<Creditor>(creditor =>
        {
            creditor.HasKey(c => new { c.CodiEmpresa, c.CodiCreditor });
            // The Guid is not part of the key, so this unique index is what keeps two creditors
            // from sharing one Id and lets GetCreditorPerIdSpc match a single row.
            creditor.HasIndex(c => c.Id).IsUnique();
            creditor.HasOne(c => c.Pais).WithMany().HasForeignKey(c => c.CodiPais).IsRequired(false);
            creditor.HasOne(c => c.PaisBanc).WithMany().HasForeignKey(c => c.CodiPaisBanc).IsRequired(false);
            creditor.HasOne(c => c.MonedaFactura).WithMany().HasForeignKey(c => c.CodiMonedaFactura).IsRequired(false);
            creditor.HasOne(c => c.FormaPago).WithMany().HasForeignKey(c => c.CodiFormaPago).IsRequired(false);
            creditor.HasOne(c => c.ModalitatIva).WithMany().HasForeignKey(c => c.CodiModalitatIva).IsRequired(false);
            creditor.HasOne(c => c.Banc).WithMany().HasForeignKey(c => c.CodiBanc).IsRequired(false);
            // CodiTipusCreditor, CodiIdioma, CodiCompteComptable and CodiBancPrevist get no
            // relationship here, so no navigation loads their rows.
            creditor.HasOne(c => c.SiiIdType).WithMany().HasForeignKey(c => c.CodiSiiIdType).IsRequired(false);
        });
    }
}
