// Shared base of the Ads text inputs (text box, masked input, memo): Text bound both ways.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;

namespace MyApp.BlazorComponents.Components.InputComponents;

public abstract class AdsTextInputBase : AdsInputBase
{
    [Parameter] public string? Text { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public Expression<Func<string>>? TextExpression { get; set; }

    protected async Task OnTextChangedAsync(ChangeEventArgs e)
    {
        Text = e.Value?.ToString();
        await TextChanged.InvokeAsync(Text);
        NotifyFieldChanged(TextExpression);
    }
}
