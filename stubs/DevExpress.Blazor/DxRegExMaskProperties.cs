// Stand-in for DevExpress.Blazor's DxRegExMaskProperties: it renders nothing and hands its
// settings to the masked input that holds it (through the cascading list of mask properties).
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public class DxRegExMaskProperties : ComponentBase
{
    [CascadingParameter] public List<DxRegExMaskProperties>? MaskProperties { get; set; }

    [Parameter] public char Placeholder { get; set; }
    [Parameter] public bool PlaceholdersVisible { get; set; }
    [Parameter] public MaskAutoCompleteMode MaskAutoCompleteMode { get; set; }

    protected override void OnInitialized() => MaskProperties?.Add(this);
}
