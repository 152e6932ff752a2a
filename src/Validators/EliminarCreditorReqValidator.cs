/*
 * Rejects a creditor deletion request unless both the company and creditor codes are above zero,
 * so a code left at 0 fails; each failing code gives its own localized message.
 */
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Creditors.StdSharedPlugin.App.Translations;
using FluentValidation;
using Microsoft.Extensions.Localization;

namespace MyApp.Creditors.StdFormPlugin.Validators;

public class EliminarCreditorReqValidator : AbstractValidator<EliminarCreditorReq>
{
    public EliminarCreditorReqValidator(IStringLocalizer<CreditorsTranslation> localizer)
    {
        this.RuleFor(request => request.CodiEmpresa)
            .GreaterThan(0).WithMessage(x => localizer["Empresa és un camp obligatori!"]);
        this.RuleFor(request => request.CodiCreditor)
            .GreaterThan(0).WithMessage(x => localizer["Creditor és un camp obligatori!"]);
    }
}
