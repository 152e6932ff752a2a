// Stand-in for the DevExpress.Blazor package (not served by any registry): DxFormLayoutGroup, a
// fieldset with a header (HeaderTemplate or Caption) and its items shown while Expanded.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxFormLayoutGroup : ComponentBase
{
    [Parameter] public int ColSpanMd { get; set; }
    [Parameter] public string? Caption { get; set; }
    [Parameter] public RenderFragment? HeaderTemplate { get; set; }
    [Parameter] public RenderFragment? Items { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    /// <summary>
    /// Both are ignored: this stub draws no expand button or animation, while DevExpress uses them
    /// for the group's collapse button and its animation.
    /// </summary>
    [Parameter] public GroupExpandButtonDisplayMode ExpandButtonDisplayMode { get; set; }
    [Parameter] public LayoutAnimationType AnimationType { get; set; }
    [Parameter] public bool Expanded { get; set; } = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "fieldset");
        builder.AddAttribute(1, "class", ColSpanMd > 0 ? $"form-layout-group col-md-{ColSpanMd}" : "form-layout-group");
        if (HeaderTemplate is not null || Caption is not null)
        {
            builder.OpenElement(2, "legend");
            if (HeaderTemplate is not null)
                builder.AddContent(3, HeaderTemplate);
            else
                builder.AddContent(4, Caption);
            builder.CloseElement();
        }
        if (Expanded)
        {
            builder.AddContent(5, Items);
            builder.AddContent(6, ChildContent);
        }
        builder.CloseElement();
    }
}
