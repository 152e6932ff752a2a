/*
 * MediatR request that carries the full set of editable fields for one creditor of one company, to
 * be answered by a handler returning a Result wrapping ModificarCreditorRes. Every property is
 * init-only, so the values are fixed once the object is built.
 */
using MediatR;

using MyApp.Common.Wrapper;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin.Data.Responses;

namespace MyApp.Creditors.StdFormPlugin.Data.Requests
{
    /// <summary>
    /// Being a record, two requests with equal field values compare equal.
    /// </summary>
    public record ModificarCreditorReq : IFeatureReq, IRequest<Result<ModificarCreditorRes>>
    {
		/// <summary>
		/// On value-type properties, default! is simply 0, false or the zero enum value.
		/// </summary>
		public int CodiEmpresa { get; init; } = default!;
		public int CodiCreditor { get; init; } = default!;
		/// <summary>
		/// Text fields start as empty strings rather than null when a caller does not set them.
		/// </summary>
		public string NomFiscal { get; init; } = string.Empty;
		public string RaoSocial { get; init; } = string.Empty;
		public string CodiAdreca { get; init; } = string.Empty;
		public string CodiPais { get; init; } = string.Empty;
		public string CodiPostal { get; init; } = string.Empty;
		public string Poblacio { get; init; } = string.Empty;
		public string Provincia { get; init; } = string.Empty;
		public string PersonaContacte { get; init; } = string.Empty;
		/// <summary>
		/// When unset, this holds the enum's zero value, which may not be a named member of
		/// ClasseTercerEnum.
		/// </summary>
		public ClasseTercerEnum CodiClasseCreditor { get; init; } = default!;
		public string CodiSiiIdType { get; init; } = string.Empty;
		public string Cif { get; init; } = string.Empty;
		public string Telefon { get; init; } = string.Empty;
		public string Fax { get; init; } = string.Empty;
		public string Email { get; init; } = string.Empty;
		public int CodiTipusCreditor { get; init; } = default!;
		public string CodiIdioma { get; init; } = string.Empty;
		/// <summary>
		/// A request that never sets Actiu carries false.
		/// </summary>
		public bool Actiu { get; init; } = default!;
		public string CodiFormaPago { get; init; } = string.Empty;
		public int DiaFixe1 { get; init; } = default!;
		public int DiaFixe2 { get; init; } = default!;
		public decimal DescompteEspecial { get; init; } = default!;
		public decimal DescompteProntoPago { get; init; } = default!;
		/// <summary>
		/// The bank details are plain strings, and nothing in this record checks their format or
		/// whether they agree with each other.
		/// </summary>
		public string CodiPaisBanc { get; init; } = string.Empty;
		public string Iban { get; init; } = string.Empty;
		public string CodiBanc { get; init; } = string.Empty;
		public string Sucursal { get; init; } = string.Empty;
		public string DigitControl { get; init; } = string.Empty;
		public string NumCompta { get; init; } = string.Empty;
		public string DireccioBanc { get; init; } = string.Empty;
		public string PoblacioBanc { get; init; } = string.Empty;
		public string BancEstranger { get; init; } = string.Empty;
		public string NomBancEstranger { get; init; } = string.Empty;
		public string BicSepa { get; init; } = string.Empty;
		public string CodiIban { get; init; } = string.Empty;
		public decimal RetencioIrpf { get; init; } = default!;
		public decimal Financiacio { get; init; } = default!;
		public int CodiModalitatIva { get; init; } = default!;
		public string CodiMonedaFactura { get; init; } = string.Empty;
		public string CodiCompteComptable { get; init; } = string.Empty;
		public int CodiBancPrevist { get; init; } = default!;
		public string Observacio { get; init; } = string.Empty;
    }
}
