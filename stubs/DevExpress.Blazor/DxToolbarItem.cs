// Stand-in for the DevExpress.Blazor package (not served by any registry): DxToolbarItem, a
// plain <button> (submit or click) styled from RenderStyle and Alignment.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxToolbarItem : ComponentBase
{
    [Parameter] public bool BeginGroup { get; set; }
    [Parameter] public string? Name { get; set; }
    [Parameter] public string? IconCssClass { get; set; }
    [Parameter] public string? Tooltip { get; set; }
    [Parameter] public string? AdaptiveText { get; set; }
    [Parameter] public ToolbarItemAlignment Alignment { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> Click { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public ButtonRenderStyle RenderStyle { get; set; }
    /// <summary>
    /// Ignored here; DevExpress uses it to decide how RenderStyle is applied.
    /// </summary>
    [Parameter] public ToolbarItemRenderStyleMode RenderStyleMode { get; set; }
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public string? Text { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public bool SubmitFormOnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible)
            return;

        var cssClass = $"btn btn-{RenderStyle.ToString().ToLowerInvariant()} toolbar-item-{Alignment.ToString().ToLowerInvariant()}"
            + (BeginGroup ? " toolbar-item-begin-group" : "");

        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", SubmitFormOnClick ? "submit" : "button");
        builder.AddAttribute(2, "id", Id);
        builder.AddAttribute(3, "name", Name);
        builder.AddAttribute(4, "title", Tooltip);
        builder.AddAttribute(5, "class", cssClass);
        builder.AddAttribute(6, "disabled", !Enabled);
        if (!SubmitFormOnClick)
            builder.AddAttribute(7, "onclick", Click);
        if (IconCssClass is not null)
        {
            builder.OpenElement(8, "i");
            builder.AddAttribute(9, "class", IconCssClass);
            builder.CloseElement();
        }
        // AdaptiveText shows here whenever Text is null; in DevExpress it is the text for the
        // item's adaptive, collapsed display.
        builder.AddContent(10, Text ?? AdaptiveText);
        builder.CloseElement();
    }
}
