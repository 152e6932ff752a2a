/*
 * Checks a CreditorModel with FluentValidation rules. Each rule attaches a message looked up
 * through the injected localizer by its Catalan key. The rules cover required fields, length
 * limits, a Spanish-only tax-id length and check, and an IBAN check digit. All rules run, so one
 * model can return several errors at once.
 */
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Common;
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Creditors.StdSharedPlugin.App.Translations;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;

namespace MyApp.Creditors.StdFormPlugin.Validators;

public class CreditorModelValidator : AbstractValidator<CreditorModel>
{
    public CreditorModelValidator(IStringLocalizer<CreditorsTranslation> localizer)
    {
        // Must rejects null, empty and whitespace-only names; MaximumLength then caps at 40 and,
        // like the other length rules here, lets a null value pass.
        this.RuleFor(request => request.NomFiscal)
            .Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Nom fiscal és un camp obligatori!"])
            .MaximumLength(40).WithMessage(x => localizer["Nom fiscal ha de tenir màxim 40 caràcters"]);
        this.RuleFor(request => request.RaoSocial)
            .MaximumLength(40).WithMessage(x => localizer["Raó social ha de tenir màxim 40 caràcters"]);
        this.RuleFor(request => request.Cif)
            .MaximumLength(20).WithMessage(x => localizer["CIF ha de tenir màxim 20 caràcters"]);
        // An exact length of 9 is required only for a non-empty Cif with CodiPais "ES"; other
        // countries keep just the 20 limit above.
        this.RuleFor(request => request.Cif)
            .Length(9).When(x => !string.IsNullOrEmpty(x.Cif) && x.CodiPais == "ES").WithMessage(x => localizer["CIF ha de tenir màxim 9 caràcters"]);
        // The check routine runs only when the length is exactly 9, so an 8-character Spanish Cif
        // reports the length error alone.
        this.RuleFor(request => request.Cif)
            .Must(cif => AdsUtils.ValidaCifONif(cif)).When(model => model.CodiPais == "ES" && model.Cif?.Length == 9).WithMessage(x => localizer["CIF/NIF invàlid"]);
        this.RuleFor(request => request.Pais)
            .Must(x => x is not null).WithMessage(x => localizer["País és un camp obligatori!"]);
        this.RuleFor(request => request.PaisBanc)
            .Must(x => x is not null).WithMessage(x => localizer["Pais banc és un camp obligatori!"]);
        // Runs only when the bank country is "ES", a payment-method code is set and its collection
        // type isn't NoCobramentAmpare; a null PaisBanc or FormaPago makes the condition false and
        // skips the check.
        this.RuleFor(request => request.CodiIbanNormalitzat)
            .Must(AdsUtils.ValidarDigitControlIban).When(model => model?.PaisBanc?.CodiPais == "ES" 
                                                                  && !string.IsNullOrEmpty(model?.FormaPago?.CodiFormaPago) 
                                                                  && model?.FormaPago?.TipusEfecteCobrament != TipusEfecteCobramentEnum.NoCobramentAmpare).WithMessage(x => localizer["Dígit control IBAN SEPA invalid."]);
        this.RuleFor(request => request.FormaPago)
            .Must(x => x is not null).WithMessage(x => localizer["Forma pago és un camp obligatori!"]);
        // Required only when the model's own CodiFormaPago is exactly "TRF", compared
        // case-sensitively.
        this.RuleFor(request => request.BancPrevist)
            .Must(x => x is not null).When(x => x.CodiFormaPago != null && x.CodiFormaPago.Equals("TRF")).WithMessage(x => localizer["Banc Empresa és un camp obligatori!"]);
        this.RuleFor(request => request.ModalitatIva)
            .Must(x => x is not null).WithMessage(x => localizer["Modalitat Iva és un camp obligatori!"]);
        this.RuleFor(request => request.MonedaFactura)
            .Must(x => x is not null).WithMessage(x => localizer["Moneda Facturació és un camp obligatori!"]);
    }
}
