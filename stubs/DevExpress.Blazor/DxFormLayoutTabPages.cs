// Stand-in for the DevExpress.Blazor package (not served by any registry): DxFormLayoutTabPages,
// one header button per registered DxFormLayoutTabPage; only the active page shows its content.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxFormLayoutTabPages : ComponentBase
{
    private readonly List<DxFormLayoutTabPage> _pages = new();

    /// <summary>
    /// Ignored: pages here always render only while active, as in DevExpress's OnDemand mode,
    /// whatever mode is passed.
    /// </summary>
    [Parameter] public TabsRenderMode RenderMode { get; set; }
    [Parameter] public int ActiveTabIndex { get; set; }
    [Parameter] public EventCallback<int> ActiveTabIndexChanged { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    internal void Register(DxFormLayoutTabPage page)
    {
        _pages.Add(page);
        StateHasChanged();
    }

    internal void Unregister(DxFormLayoutTabPage page)
    {
        if (_pages.Remove(page))
            StateHasChanged();
    }

    internal bool IsActive(DxFormLayoutTabPage page) => _pages.IndexOf(page) == ActiveTabIndex;

    private async Task SelectAsync(int index)
    {
        ActiveTabIndex = index;
        await ActiveTabIndexChanged.InvokeAsync(index);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tab-pages");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "tab-headers");
        for (var i = 0; i < _pages.Count; i++)
        {
            var index = i;
            builder.OpenElement(4, "button");
            builder.AddAttribute(5, "type", "button");
            builder.AddAttribute(6, "class", index == ActiveTabIndex ? "tab-header active" : "tab-header");
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, () => SelectAsync(index)));
            builder.AddContent(8, _pages[i].Caption);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenComponent<CascadingValue<DxFormLayoutTabPages>>(9);
        builder.AddComponentParameter(10, "Value", this);
        builder.AddComponentParameter(11, "IsFixed", true);
        builder.AddComponentParameter(12, "ChildContent", ChildContent);
        builder.CloseComponent();

        builder.CloseElement();
    }
}
