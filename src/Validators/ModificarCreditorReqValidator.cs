/*
 * Validates a creditor modification request with FluentValidation rules built once in the
 * constructor, each reporting a localized message. Required fields, length caps and a Spanish
 * CIF/NIF check run together, and some rules apply only under conditions on other fields.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Common;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Creditors.StdSharedPlugin.App.Translations;

namespace MyApp.Creditors.StdFormPlugin.Validators;

public class ModificarCreditorReqValidator : AbstractValidator<ModificarCreditorReq>
{
    public ModificarCreditorReqValidator(IStringLocalizer<CreditorsTranslation> localizer)
    {
        RuleFor(request => request.CodiEmpresa).GreaterThan(0).WithMessage(x => localizer["Empresa és un camp obligatori!"]);
        // Blank-or-whitespace and the 40-character cap are checked separately, so a name can fail
        // either one, and a null name fails only the first.
        RuleFor(request => request.NomFiscal).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Nom fiscal és un camp obligatori!"])
            .MaximumLength(40).WithMessage(x => localizer["Nom fiscal ha de tenir màxim 40 caràcters"]);
        RuleFor(request => request.RaoSocial).MaximumLength(40).WithMessage(x => localizer["Raó social ha de tenir màxim 40 caràcters"]);

        RuleFor(request => request.Cif).MaximumLength(20).WithMessage(x => localizer["CIF ha de tenir màxim 20 caràcters"]);
        // The exact 9-character length applies only when the country is "ES" and Cif is non-empty,
        // so other countries keep just the 20-character cap; a null Cif counts as empty.
        RuleFor(request => request.Cif).Length(9).When(x=> !string.IsNullOrEmpty(x.Cif) && x.CodiPais == "ES" ).WithMessage(x => localizer["CIF ha de tenir màxim 9 caràcters"]);
        // A Spanish Cif is checked with AdsUtils.ValidaCifONif only when it is exactly 9
        // characters long, so a 10-character "ES" Cif fails the length rule but is never checked
        // with it.
        RuleFor(request => request.Cif).Must((x) => AdsUtils.ValidaCifONif(x)).When(model => model.CodiPais =="ES" && model.Cif?.Length == 9).WithMessage(x => localizer["CIF/NIF invàlid"]);
        RuleFor(request => request.CodiPais).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["País és un camp obligatori!"]);      

        RuleFor(request => request.CodiPaisBanc).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Pais banc és un camp obligatori!"]);


        RuleFor(request => request.CodiFormaPago).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Forma pago és un camp obligatori!"]);
        // The bank is required only when the payment method is exactly "TRF", which is compared
        // case-sensitively, and the null check keeps a missing payment method from throwing.
        RuleFor(request => request.CodiBancPrevist).GreaterThan(0).When(x => x.CodiFormaPago != null && x.CodiFormaPago.Equals("TRF")).WithMessage(x => localizer["Banc previst és un camp obligatori!"]);
        
        RuleFor(request => request.CodiModalitatIva).GreaterThan(0).WithMessage(x => localizer["Modalitat Iva és un camp obligatori!"]);        
        RuleFor(request => request.CodiMonedaFactura).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Moneda Facturació és un camp obligatori!"]);

    }
}
