// Scoped service through which code shows a toast message; AdsToast listens to it.
namespace MyApp.BlazorComponents.AdsToast;

public class AdsToastService
{
    public event Action<string, bool>? OnShow;

    public void Show(string message, bool isError) => OnShow?.Invoke(message, isError);
}
