namespace MyApp.BlazorServer.Abstractions.ViewControllers;

/// <summary>
/// What a form page asks of its controller: the model it edits, the busy state, the tabs and
/// groups, and closing the form.
/// </summary>
public interface IBaseFormController<TModel, TRootModel> where TModel : TRootModel
{
    TModel? EditModel { get; }
    bool IsLoadingForm { get; }
    int ActiveTabIndex { get; set; }
    bool ExpandGroups { get; }
    string BuscarTrad(string text);
    void CanviarEstatGroups();
    Task TancarFormAsync();
    bool GetTancarPopupVisible();
    Task OnAcceptTancarAsync();
    Task OnRejectTancarAsync();
}

/// <summary>
/// Saving a form: the submit handlers and the flyout that lists the validation errors.
/// </summary>
public interface IGuardarFormController
{
    bool IsValidationFlyoutButtonVisible { get; }
    bool IsValidationFlyoutOpen { get; }
    bool GetCanSave();
    Task HandleValidSubmitAsync();
    Task HandleInvalidSubmitAsync();
    void CanviarEstatValidationFlyout();
    void TancarValidationFlyout();
}

/// <summary>
/// Deleting the form's record after the user confirms it in a popup.
/// </summary>
public interface IEliminarFormController
{
    bool IsEliminarModelButtonEnabled { get; }
    bool MostrarEliminarModelPopupVisible { get; }
    Task EliminarModelAsync();
    Task OnAcceptEliminarModelAsync();
    Task OnRejectEliminarModelAsync();
}
