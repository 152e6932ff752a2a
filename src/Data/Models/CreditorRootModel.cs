/*
 * Flat data holder for a creditor's stored fields, with no logic of its own. CreditorModel extends
 * it with list objects, and the setters of those objects write the codes kept here. IsDirty and
 * SetIsClean serialize the instance as this type, so every property added here also counts in the
 * unsaved-changes check.
 */
using MyApp.Common.Enums;

namespace MyApp.Creditors.StdFormPlugin.Data.Models;

/// <summary>
/// The stored fields of a creditor, under the names of the add and change requests.
/// </summary>
public class CreditorRootModel
{
    /// <summary>
    /// Identifies the record for the existence check and for the reload after an add.
    /// </summary>
    public Guid Id { get; set; }
    /// <summary>
    /// Together with CodiCreditor, forms the key that the delete request sends.
    /// </summary>
    public int CodiEmpresa { get; set; }
    public int CodiCreditor { get; set; }
    public string NomFiscal { get; set; } = string.Empty;
    public string RaoSocial { get; set; } = string.Empty;
    public string CodiAdreca { get; set; } = string.Empty;
    /// <summary>
    /// Written by the Pais setter whenever a non-null country is chosen.
    /// </summary>
    public string CodiPais { get; set; } = string.Empty;
    public string CodiPostal { get; set; } = string.Empty;
    public string Poblacio { get; set; } = string.Empty;
    public string Provincia { get; set; } = string.Empty;
    public string PersonaContacte { get; set; } = string.Empty;
    public ClasseTercerEnum CodiClasseCreditor { get; set; }
    public string CodiSiiIdType { get; set; } = string.Empty;
    public string Cif { get; set; } = string.Empty;
    public string Telefon { get; set; } = string.Empty;
    public string Fax { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    /// <summary>
    /// CompletaModelAsync matches this code against the list to restore the TipusCreditor object
    /// after a load.
    /// </summary>
    public int CodiTipusCreditor { get; set; }
    public string CodiIdioma { get; set; } = string.Empty;
    public bool Actiu { get; set; }
    public string CodiFormaPago { get; set; } = string.Empty;
    public int DiaFixe1 { get; set; }
    public int DiaFixe2 { get; set; }
    public decimal DescompteEspecial { get; set; }
    public decimal DescompteProntoPago { get; set; }
    public string CodiPaisBanc { get; set; } = string.Empty;
    /// <summary>
    /// Iban through NumCompta are the five pieces that CodiIbanNormalitzat joins. The first four
    /// are at most 4, 4, 4 and 2 characters and NumCompta takes the rest, so a 24-character entry
    /// fills all five.
    /// </summary>
    public string Iban { get; set; } = string.Empty;
    public string CodiBanc { get; set; } = string.Empty;
    public string Sucursal { get; set; } = string.Empty;
    public string DigitControl { get; set; } = string.Empty;
    public string NumCompta { get; set; } = string.Empty;
    public string DireccioBanc { get; set; } = string.Empty;
    public string PoblacioBanc { get; set; } = string.Empty;
    public string BancEstranger { get; set; } = string.Empty;
    public string NomBancEstranger { get; set; } = string.Empty;
    public string BicSepa { get; set; } = string.Empty;
    public string CodiIban { get; set; } = string.Empty;
    public decimal RetencioIrpf { get; set; }
    public decimal Financiacio { get; set; }
    public int CodiModalitatIva { get; set; }
    public string CodiMonedaFactura { get; set; } = string.Empty;
    /// <summary>
    /// Used both as the prefix of the account query and as the exact match when the account object
    /// is restored after a load.
    /// </summary>
    public string CodiCompteComptable { get; set; } = string.Empty;
    /// <summary>
    /// Only a company bank with a code above 0 overwrites it, so 0 stays as it is when no bank is
    /// chosen.
    /// </summary>
    public int CodiBancPrevist { get; set; }
    public string Observacio { get; set; } = string.Empty;
}
