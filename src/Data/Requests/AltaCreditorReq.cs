namespace MyApp.Creditors.StdFormPlugin.Data.Requests;

using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;
using MyApp.Creditors.StdFormPlugin.Data.Responses;

/// <summary>
/// Immutable MediatR request answered with a Result wrapping AltaCreditorRes. Because it is a
/// record, two requests with the same field values compare equal.
/// </summary>
public record AltaCreditorReq : IFeatureReq, IRequest<Result<AltaCreditorRes>> {
    /// <summary>
    /// Numeric, bool and enum fields have no initializer and fall back to their type defaults (0,
    /// false, the enum's zero value) when not set.
    /// </summary>
    public int CodiEmpresa { get; init; } // Código de empresa - Ej: 1
    public int CodiCreditor { get; init; } // Código de creditor - Ej: 1001
    /// <summary>
    /// Every string field starts as an empty string, so a caller that leaves one out sends ""
    /// rather than null.
    /// </summary>
    public string NomFiscal { get; init; } = string.Empty; // Nombre fiscal
    public string RaoSocial { get; init; } = string.Empty; // Razón social
    public string CodiAdreca { get; init; } = string.Empty; // Código de dirección
    public string CodiPais { get; init; } = string.Empty; // Código país
    public string CodiPostal { get; init; } = string.Empty; // Código postal
    public string Poblacio { get; init; } = string.Empty; // Población
    public string Provincia { get; init; } = string.Empty; // Provincia
    public string PersonaContacte { get; init; } = string.Empty; // Persona de Contacto
    public ClasseTercerEnum CodiClasseCreditor { get; init; } // Clase de creditor
    public string CodiSiiIdType { get; init; } = string.Empty; // Código Tipo de Identificación Sii
    public string Cif { get; init; } = string.Empty; // Código NIF/CIF
    public string Telefon { get; init; } = string.Empty; // Número de Teléfono
    public string Fax { get; init; } = string.Empty; // Número de Fax
    public string Email { get; init; } = string.Empty; // Email
    public int CodiTipusCreditor { get; init; } // Código tipo de Creditor
    public string CodiIdioma { get; init; } = string.Empty; // Código Idioma - Ej: CAT
    public bool Actiu { get; init; } // Activo
    public string CodiFormaPago { get; init; } = string.Empty; // Código Forma de Pago
    public int DiaFixe1 { get; init; } // Día fijo para el pago
    /// <summary>
    /// DiaFixe1 and DiaFixe2 are two independent fixed payment days; either may be left at 0.
    /// </summary>
    public int DiaFixe2 { get; init; } // Día fijo para el pago
    public decimal DescompteEspecial { get; init; } // Descuento especial
    public decimal DescompteProntoPago { get; init; } // Descuento pronto pago
    public string CodiPaisBanc { get; init; } = string.Empty; // Código país del banco
    /// <summary>
    /// Iban and CodiIban are separate properties; setting one does not fill the other.
    /// </summary>
    public string Iban { get; init; } = string.Empty; // Código IBAN
    /// <summary>
    /// Entity, branch, check digit and account number are kept as strings, so leading zeros in
    /// these codes are preserved.
    /// </summary>
    public string CodiBanc { get; init; } = string.Empty; // Código entidad del Banco
    public string Sucursal { get; init; } = string.Empty; // Número de sucursal
    public string DigitControl { get; init; } = string.Empty; // Dígito de control
    public string NumCompta { get; init; } = string.Empty; // Número de cuenta
    public string DireccioBanc { get; init; } = string.Empty; // Dirección del banco
    public string PoblacioBanc { get; init; } = string.Empty; // Población del banco
    public string BancEstranger { get; init; } = string.Empty; // Banco extranjero
    public string NomBancEstranger { get; init; } = string.Empty; // Nombre del banco extranjero
    public string BicSepa { get; init; } = string.Empty; // Código BIC/SEPA
    public string CodiIban { get; init; } = string.Empty; // Código IBAN
    /// <summary>
    /// Percentage-style amounts are decimal, so values such as 15.00 are held exactly, without
    /// binary rounding.
    /// </summary>
    public decimal RetencioIrpf { get; init; } // Retención IRPF
    public decimal Financiacio { get; init; } // Financiación
    public int CodiModalitatIva { get; init; } // Código modalidad IVA
    public string CodiMonedaFactura { get; init; } = string.Empty; // Código moneda de la factura
    public string CodiCompteComptable { get; init; } = string.Empty; // Código cuenta contable
    public int CodiBancPrevist { get; init; } // Código banco previsto
    public string Observacio { get; init; } = string.Empty; // Observación
}
