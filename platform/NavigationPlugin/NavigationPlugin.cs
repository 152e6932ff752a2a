namespace MyApp.NavigationPlugin.Abstractions;

/// <summary>
/// An entry of the host's menu; Href is the address that its link opens.
/// </summary>
public record NavigationItem(string Grup, int Ordre, string Titol, string Href, string Icona);

/// <summary>
/// A plug-in that puts its pages in the host's menu.
/// </summary>
public interface INavigationPlugin
{
    Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync();
}
