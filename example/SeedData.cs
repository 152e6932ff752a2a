/*
 * Fills a database that has just been created with the rows the creditor form lists: two entries
 * in each lookup table, three accounts and two parameters. Every row is added to the context first
 * and then written in one save. The keys are fixed, so the method expects an empty database; run
 * against existing rows, the keys would clash.
 */
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin.Controllers;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.Example;

/// <summary>
/// A few rows in each lookup table of a new database, so that every list of the form has entries.
/// </summary>
public static class SeedData
{
    /// <summary>
    /// The parameters the form reads: the SII module is on ("S") and the creditors' accounts
    /// start with "400".
    /// </summary>
    public static async Task SeedAsync(ExtendedAppDbContext db, int codiEmpresa)
    {
        // Only the BancEmpresa and Compte rows carry codiEmpresa, so they belong to the configured
        // company. The integer codes 1 and 2 are stored as given because the context marks those
        // keys as never generated. Account 430000001 does not start with the "400" prefix set
        // below.
        db.AddRange(
            new Pais { CodiPais = "ES", NomPais = "Espanya" },
            new Pais { CodiPais = "FR", NomPais = "França" },
            new Moneda { CodiMoneda = "EUR", NomMoneda = "Euro" },
            new Moneda { CodiMoneda = "USD", NomMoneda = "Dòlar dels Estats Units" },
            new FormaPago { CodiFormaPago = "TRF", NomFormaPago = "Transferència", TipusEfecteCobrament = TipusEfecteCobramentEnum.CobramentAmpare },
            new FormaPago { CodiFormaPago = "CMP", NomFormaPago = "Compensació", TipusEfecteCobrament = TipusEfecteCobramentEnum.NoCobramentAmpare },
            new ModalitatIva { CodiModalitatIva = 1, Descripcio = "Règim general" },
            new ModalitatIva { CodiModalitatIva = 2, Descripcio = "Exempt" },
            new Banc { CodiBanc = "2100", NomBanc = "Banc de la Vall", BicSepa = "VALLESBBXXX" },
            new Banc { CodiBanc = "0049", NomBanc = "Banc del Port", BicSepa = "PORTESMMXXX" },
            new BancEmpresa { CodiEmpresa = codiEmpresa, CodiBancEmpresa = 1, NomBanc = "Compte principal" },
            new BancEmpresa { CodiEmpresa = codiEmpresa, CodiBancEmpresa = 2, NomBanc = "Compte de pagaments" },
            new SiiIdType { CodiSiiIdType = "02", NomSiiIdType = "NIF-IVA" },
            new SiiIdType { CodiSiiIdType = "03", NomSiiIdType = "Passaport" },
            new TipusCreditor { CodiTipusCreditor = 1, Descripcio = "Proveïdor" },
            new TipusCreditor { CodiTipusCreditor = 2, Descripcio = "Subministrador" },
            new Compte { CodiEmpresa = codiEmpresa, CodiCompte = "400000001", NomCompte = "Proveïdors nacionals" },
            new Compte { CodiEmpresa = codiEmpresa, CodiCompte = "400000002", NomCompte = "Proveïdors estrangers" },
            new Compte { CodiEmpresa = codiEmpresa, CodiCompte = "430000001", NomCompte = "Clients" },
            new Parametre { CodiParametre = CreditorFormController.CodiParametreModulSii, Valor = "S" },
            new Parametre { CodiParametre = CreditorFormController.CodiParametreCompteCreditors, Valor = "400" });
        // One SaveChangesAsync writes all the rows, and EF Core wraps it in a transaction, so a
        // failure stores none of them.
        await db.SaveChangesAsync();
    }
}
