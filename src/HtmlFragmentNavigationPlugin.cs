/*
 * Holds a single fixed navigation entry for the creditors form, built once in the constructor and
 * returned to every caller as an already-completed task.
 */
using MyApp.NavigationPlugin.Abstractions;

namespace MyApp.Creditors.StdFormPlugin;

public sealed class HtmlFragmentNavigationPlugin : INavigationPlugin
{
  private readonly IReadOnlyList<NavigationItem> _navigationItems;

  public HtmlFragmentNavigationPlugin()
  {
    _navigationItems = new[]
    {
       new NavigationItem("TERCERS", 0, "Creditors form", "creditor_form", string.Empty)
    };
  }

  public Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync()
  {
    return Task.FromResult(_navigationItems);
  }
}
