// Stand-in for the DevExpress.Blazor package (not served by any registry): DxLoadingPanel, a div
// that shows a loading text while Visible and its content when not (or when IsContentVisible).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxLoadingPanel : ComponentBase
{
    [Parameter] public bool Visible { get; set; }
    [Parameter] public string? Text { get; set; }
    [Parameter] public string? CssClass { get; set; }
    [Parameter] public bool IsContentVisible { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", CssClass);
        if (Visible)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "loading-panel");
            builder.AddContent(4, Text);
            builder.CloseElement();
        }
        if (!Visible || IsContentVisible)
            builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }
}
