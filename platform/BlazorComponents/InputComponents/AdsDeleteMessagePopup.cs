// The delete confirmation dialog: AdsMessagePopup's markup under its own root CSS class.
namespace MyApp.BlazorComponents.Components.InputComponents;

public class AdsDeleteMessagePopup : AdsMessagePopup
{
    protected override string RootCssClass => "ads-delete-message-popup";
}
