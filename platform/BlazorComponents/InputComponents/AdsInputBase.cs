// Shared base of the Ads input components: extra HTML attributes and telling the cascading
// EditContext that a bound field changed.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MyApp.BlazorComponents.Components.InputComponents;

public abstract class AdsInputBase : ComponentBase
{
    [CascadingParameter] protected EditContext? EditContext { get; set; }

    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? AdditionalAttributes { get; set; }

    protected void NotifyFieldChanged<T>(Expression<Func<T>>? expression)
    {
        if (expression is not null)
        {
            EditContext?.NotifyFieldChanged(FieldIdentifier.Create(expression));
        }
    }
}
