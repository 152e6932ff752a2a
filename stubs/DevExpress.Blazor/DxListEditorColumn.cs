// Stand-in for DevExpress.Blazor's DxListEditorColumn: it renders nothing and tells the list
// editor that holds it (through the cascading list of columns) which field to show.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public class DxListEditorColumn : ComponentBase
{
    [CascadingParameter] public List<DxListEditorColumn>? Columns { get; set; }

    [Parameter] public string? FieldName { get; set; }
    [Parameter] public string? Caption { get; set; }
    [Parameter] public string? Width { get; set; }

    protected override void OnInitialized() => Columns?.Add(this);
}
