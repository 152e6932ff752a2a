using Microsoft.AspNetCore.Components;
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin.Controllers;

namespace MyApp.Creditors.StdFormPlugin.Components;

/// <summary>
/// The creditor form's code: its controller, and the record and action it opens with.
/// </summary>
public class CreditorFormBase : ComponentBase
{
    [Inject] public ICreditorFormController Controller { get; set; } = null!;

    [Parameter] public Guid Id { get; set; }

    [Parameter] public FormAction FormAction { get; set; }

    protected override async Task OnInitializedAsync() => await Controller.InitFormAsync(FormAction, Id);
}
