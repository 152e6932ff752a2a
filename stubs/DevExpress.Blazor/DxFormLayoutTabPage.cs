// Stand-in for the DevExpress.Blazor package (not served by any registry): DxFormLayoutTabPage,
// registers with its DxFormLayoutTabPages and shows its content only while it is the active page.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxFormLayoutTabPage : ComponentBase, IDisposable
{
    [CascadingParameter] public DxFormLayoutTabPages? TabPages { get; set; }

    [Parameter] public string? Caption { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void OnInitialized() => TabPages?.Register(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (TabPages is null || !TabPages.IsActive(this))
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tab-page");
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }

    public void Dispose() => TabPages?.Unregister(this);
}
