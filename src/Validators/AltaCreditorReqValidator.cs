/*
 * Checks AltaCreditorReq with FluentValidation and returns messages looked up by key through the
 * injected CreditorsTranslation localizer. Required codes must be positive and required strings
 * non-blank, and several lengths are capped. Cif gets extra checks that apply only when CodiPais
 * is "ES".
 */
using FluentValidation;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Common;
using Microsoft.Extensions.Localization;
using MyApp.Creditors.StdSharedPlugin.App.Translations;

namespace MyApp.Creditors.StdFormPlugin.Validators;

public class AltaCreditorReqValidator : AbstractValidator<AltaCreditorReq>
{
    public AltaCreditorReqValidator(IStringLocalizer<CreditorsTranslation> localizer)
    {
        // A value of 0 or below counts as missing, both here and for CodiModalitatIva.
        RuleFor(request => request.CodiEmpresa)
            .GreaterThan(0)
            .WithMessage(x => localizer["Empresa és un camp obligatori!"]);
        // Both checks in this chain run, so a 45-character whitespace-only name reports both
        // messages.
        RuleFor(request => request.NomFiscal)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Nom fiscal és un camp obligatori!"])
            .MaximumLength(40)
            .WithMessage(x => localizer["Nom fiscal ha de tenir màxim 40 caràcters"]);
        // Null passes because FluentValidation's length rules skip null, so RaoSocial is optional.
        RuleFor(request => request.RaoSocial)
            .MaximumLength(40)
            .WithMessage(x => localizer["Raó social ha de tenir màxim 40 caràcters"]);
        RuleFor(request => request.Cif)
            .MaximumLength(20)
            .WithMessage(x => localizer["CIF ha de tenir màxim 20 caràcters"]);
        // When CodiPais is "ES", a non-empty Cif must be exactly 9 characters. An 8-character
        // value fails here.
        RuleFor(request => request.Cif)
            .Length(9)
            .When(x => !string.IsNullOrEmpty(x.Cif) && x.CodiPais == "ES")
            .WithMessage(x => localizer["CIF ha de tenir màxim 9 caràcters"]);
        // This rule runs only once the length is already 9, so an 8-character Cif gets only the
        // length error above, not this one.
        RuleFor(request => request.Cif)
            .Must(x => AdsUtils.ValidaCifONif(x))
            .When(model => model.CodiPais == "ES" && model.Cif?.Length == 9)
            .WithMessage(x => localizer["CIF/NIF invàlid"]);
        RuleFor(request => request.CodiPais)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["País és un camp obligatori!"]);
        RuleFor(request => request.CodiPaisBanc)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Pais banc és un camp obligatori!"]);
        RuleFor(request => request.CodiFormaPago)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Forma pago és un camp obligatori!"]);
        // This is required only when CodiFormaPago is exactly "TRF", case-sensitive. The null
        // check keeps Equals from throwing.
        RuleFor(request => request.CodiBancPrevist)
            .GreaterThan(0)
            .When(x => x.CodiFormaPago != null && x.CodiFormaPago.Equals("TRF"))
            .WithMessage(x => localizer["Banc previst és un camp obligatori!"]);
        RuleFor(request => request.CodiModalitatIva)
            .GreaterThan(0)
            .WithMessage(x => localizer["Modalitat Iva és un camp obligatori!"]);
        RuleFor(request => request.CodiMonedaFactura)
            .Must(x => !string.IsNullOrWhiteSpace(x))
            .WithMessage(x => localizer["Moneda Facturació és un camp obligatori!"]);
    }
}
