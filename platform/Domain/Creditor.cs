/*
 * Holds one creditor whose state changes only through its constructor and ModificarCreditor, since
 * every property has a private setter. The constructor fixes the identity (Id, company and
 * creditor code) and hands all other values to ModificarCreditor, so creating and editing assign
 * the same fields in one place. ModificarCreditor replaces every editable field in one call, so a
 * caller that changes one value must also pass the current value of all the others. This class
 * does not assign the navigation properties; EF Core fills them from the matching lookup rows.
 */
using MyApp.Common.Enums;

namespace MyApp.Domain.Entities;

/// <summary>
/// A creditor of a company, keyed by company and creditor code. Its codes point at the lookup
/// tables, which the navigations load when a row exists for the code.
/// </summary>
public class Creditor
{
    /// <summary>
    /// Not part of the key, which is company plus creditor code. The context gives it a unique
    /// index, and GetCreditorPerIdSpc finds a creditor by it.
    /// </summary>
    public Guid Id { get; private set; }
    /// <summary>
    /// CodiEmpresa and CodiCreditor form the key and are set only by the constructor.
    /// ModificarCreditor does not take them, so changing either one means building a new Creditor.
    /// </summary>
    public int CodiEmpresa { get; private set; }
    public int CodiCreditor { get; private set; }
    public string NomFiscal { get; private set; } = string.Empty;
    public string RaoSocial { get; private set; } = string.Empty;
    public string CodiAdreca { get; private set; } = string.Empty;
    /// <summary>
    /// With the seed data, "FR" loads the row named "França" through Pais, while "PT" saves but
    /// leaves Pais null.
    /// </summary>
    public string CodiPais { get; private set; } = string.Empty;
    public string CodiPostal { get; private set; } = string.Empty;
    public string Poblacio { get; private set; } = string.Empty;
    public string Provincia { get; private set; } = string.Empty;
    public string PersonaContacte { get; private set; } = string.Empty;
    public string Email { get; private set; } = string.Empty;
    public string Cif { get; private set; } = string.Empty;
    public string Telefon { get; private set; } = string.Empty;
    public string Fax { get; private set; } = string.Empty;
    /// <summary>
    /// Integer code of a TipusCreditor row, with no navigation mapped. Its default of 0 matches
    /// neither of the seeded codes 1 and 2.
    /// </summary>
    public int CodiTipusCreditor { get; private set; }
    public string CodiFormaPago { get; private set; } = string.Empty;
    public int DiaFixe1 { get; private set; }
    public int DiaFixe2 { get; private set; }
    public string CodiBanc { get; private set; } = string.Empty;
    public string Sucursal { get; private set; } = string.Empty;
    public string DigitControl { get; private set; } = string.Empty;
    public string NumCompta { get; private set; } = string.Empty;
    public string DireccioBanc { get; private set; } = string.Empty;
    public string PoblacioBanc { get; private set; } = string.Empty;
    public decimal DescompteEspecial { get; private set; }
    public decimal DescompteProntoPago { get; private set; }
    public decimal RetencioIrpf { get; private set; }
    public decimal Financiacio { get; private set; }
    public string CodiCompteComptable { get; private set; } = string.Empty;
    /// <summary>
    /// Int foreign key into ModalitatIva, so it cannot be null. Its default of 0 matches no seeded
    /// row and leaves ModalitatIva null.
    /// </summary>
    public int CodiModalitatIva { get; private set; }
    public string CodiIdioma { get; private set; } = string.Empty;
    public string CodiMonedaFactura { get; private set; } = string.Empty;
    /// <summary>
    /// Kept as a plain int with no relationship. BancEmpresa rows are keyed by company and bank
    /// code, so matching one also needs CodiEmpresa.
    /// </summary>
    public int CodiBancPrevist { get; private set; }
    public string Observacio { get; private set; } = string.Empty;
    public bool Actiu { get; private set; }
    /// <summary>
    /// A second foreign key into Pais, independent of CodiPais and loaded through PaisBanc.
    /// </summary>
    public string CodiPaisBanc { get; private set; } = string.Empty;
    public string Iban { get; private set; } = string.Empty;
    public string BancEstranger { get; private set; } = string.Empty;
    public string NomBancEstranger { get; private set; } = string.Empty;
    /// <summary>
    /// A BIC held on the creditor itself, separate from the BicSepa of the Banc row that CodiBanc
    /// points at.
    /// </summary>
    public string BicSepa { get; private set; } = string.Empty;
    public string CodiIban { get; private set; } = string.Empty;
    /// <summary>
    /// EF Core stores an enum as its underlying int by default, so reordering or inserting
    /// ClasseTercerEnum members changes what saved rows mean; Nif is stored as 0.
    /// </summary>
    public ClasseTercerEnum CodiClasseCreditor { get; private set; }
    public string CodiSiiIdType { get; private set; } = string.Empty;

    /// <summary>
    /// Each navigation stays null until EF Core loads it, so code that reads a name through one
    /// must handle null.
    /// </summary>
    public Pais? Pais { get; private set; }
    public Moneda? MonedaFactura { get; private set; }
    public FormaPago? FormaPago { get; private set; }
    public ModalitatIva? ModalitatIva { get; private set; }
    public Banc? Banc { get; private set; }
    public Pais? PaisBanc { get; private set; }
    public SiiIdType? SiiIdType { get; private set; }

    /// <summary>
    /// All values are positional and many share the type string, so swapping two arguments still
    /// compiles and stores each value in the other's field.
    /// </summary>
    public Creditor(
        Guid id,
        int codiEmpresa,
        int codiCreditor,
        string nomFiscal,
        string raoSocial,
        string codiAdreca,
        string codiPais,
        string codiPostal,
        string poblacio,
        string provincia,
        string personaContacte,
        string email,
        string cif,
        string telefon,
        string fax,
        int codiTipusCreditor,
        string codiFormaPago,
        int diaFixe1,
        int diaFixe2,
        string codiBanc,
        string sucursal,
        string digitControl,
        string numCompta,
        string direccioBanc,
        string poblacioBanc,
        decimal descompteEspecial,
        decimal descompteProntoPago,
        decimal retencioIrpf,
        decimal financiacio,
        string codiCompteComptable,
        int codiModalitatIva,
        string codiIdioma,
        string codiMonedaFactura,
        int codiBancPrevist,
        string observacio,
        bool actiu,
        string codiPaisBanc,
        string iban,
        string bancEstranger,
        string nomBancEstranger,
        string bicSepa,
        string codiIban,
        ClasseTercerEnum codiClasseCreditor,
        string codiSiiIdType)
    {
        Id = id;
        CodiEmpresa = codiEmpresa;
        CodiCreditor = codiCreditor;
        // Creation delegates to ModificarCreditor, so a new editable field is assigned there and
        // must be added to both parameter lists.
        ModificarCreditor(nomFiscal, raoSocial, codiAdreca, codiPais, codiPostal, poblacio, provincia, personaContacte, email, cif, telefon, fax, codiTipusCreditor, codiFormaPago, diaFixe1, diaFixe2, codiBanc, sucursal, digitControl, numCompta, direccioBanc, poblacioBanc, descompteEspecial, descompteProntoPago, retencioIrpf, financiacio, codiCompteComptable, codiModalitatIva, codiIdioma, codiMonedaFactura, codiBancPrevist, observacio, actiu, codiPaisBanc, iban, bancEstranger, nomBancEstranger, bicSepa, codiIban, codiClasseCreditor, codiSiiIdType);
    }

    /// <summary>
    /// Overwrites every field except Id, CodiEmpresa and CodiCreditor with the given values; this
    /// method does not touch navigations that are already loaded.
    /// </summary>
    public void ModificarCreditor(
        string nomFiscal,
        string raoSocial,
        string codiAdreca,
        string codiPais,
        string codiPostal,
        string poblacio,
        string provincia,
        string personaContacte,
        string email,
        string cif,
        string telefon,
        string fax,
        int codiTipusCreditor,
        string codiFormaPago,
        int diaFixe1,
        int diaFixe2,
        string codiBanc,
        string sucursal,
        string digitControl,
        string numCompta,
        string direccioBanc,
        string poblacioBanc,
        decimal descompteEspecial,
        decimal descompteProntoPago,
        decimal retencioIrpf,
        decimal financiacio,
        string codiCompteComptable,
        int codiModalitatIva,
        string codiIdioma,
        string codiMonedaFactura,
        int codiBancPrevist,
        string observacio,
        bool actiu,
        string codiPaisBanc,
        string iban,
        string bancEstranger,
        string nomBancEstranger,
        string bicSepa,
        string codiIban,
        ClasseTercerEnum codiClasseCreditor,
        string codiSiiIdType)
    {
        NomFiscal = nomFiscal;
        RaoSocial = raoSocial;
        CodiAdreca = codiAdreca;
        CodiPais = codiPais;
        CodiPostal = codiPostal;
        Poblacio = poblacio;
        Provincia = provincia;
        PersonaContacte = personaContacte;
        Email = email;
        Cif = cif;
        Telefon = telefon;
        Fax = fax;
        CodiTipusCreditor = codiTipusCreditor;
        CodiFormaPago = codiFormaPago;
        DiaFixe1 = diaFixe1;
        DiaFixe2 = diaFixe2;
        CodiBanc = codiBanc;
        Sucursal = sucursal;
        DigitControl = digitControl;
        NumCompta = numCompta;
        DireccioBanc = direccioBanc;
        PoblacioBanc = poblacioBanc;
        DescompteEspecial = descompteEspecial;
        DescompteProntoPago = descompteProntoPago;
        RetencioIrpf = retencioIrpf;
        Financiacio = financiacio;
        CodiCompteComptable = codiCompteComptable;
        CodiModalitatIva = codiModalitatIva;
        CodiIdioma = codiIdioma;
        CodiMonedaFactura = codiMonedaFactura;
        CodiBancPrevist = codiBancPrevist;
        Observacio = observacio;
        Actiu = actiu;
        CodiPaisBanc = codiPaisBanc;
        Iban = iban;
        BancEstranger = bancEstranger;
        NomBancEstranger = nomBancEstranger;
        BicSepa = bicSepa;
        CodiIban = codiIban;
        CodiClasseCreditor = codiClasseCreditor;
        CodiSiiIdType = codiSiiIdType;
    }
}
