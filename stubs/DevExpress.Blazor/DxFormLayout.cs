// Stand-in for the DevExpress.Blazor package (not served by any registry): DxFormLayout, a div
// around the form's groups and tab pages.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxFormLayout : ComponentBase
{
    [Parameter] public CaptionPosition CaptionPosition { get; set; }
    [Parameter] public string? CssClass { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", CssClass);
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}
