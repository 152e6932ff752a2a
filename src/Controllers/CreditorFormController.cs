/*
 * Drives the creditor form page and holds all of its state, which the page reads and changes
 * through this controller. The component calls InitFormAsync first. Until that call loads a
 * record, EditModel is null, and the save, delete and selection handlers dereference it without a
 * check. InitFormAsync also stores the action, and that action then picks the save path, the
 * title, whether the code is read-only and whether delete is enabled. Lists are read through the
 * facade only when their dropdown opens. Leaving the page, by closing or after a successful
 * delete, navigates to the root address.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Features.TipusCreditorFeatures.Projections;
using MyApp.BlazorComponents.AdsToast;
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Creditors.StdFormPlugin.Facades;
using MyApp.Creditors.StdSharedPlugin.App.Translations;

#pragma warning disable IDE0130
namespace MyApp.Creditors.StdFormPlugin.Controllers;
#pragma warning restore IDE0130

/// <summary>
/// Runs the creditor form: loads its model for the action, fills each list when it opens, and
/// saves, deletes and closes, showing each result's message in the page's AdsToast.
/// </summary>
public class CreditorFormController : ICreditorFormController
{
    /// <summary>
    /// The parameter that turns the SII module on ("S").
    /// </summary>
    public const int CodiParametreModulSii = 1;

    /// <summary>
    /// The parameter that holds the root of the creditors' accounts.
    /// </summary>
    public const int CodiParametreCompteCreditors = 2;

    /// <summary>
    /// All reads and writes go through the facade; the controller itself never opens a database
    /// context.
    /// </summary>
    private readonly ICreditorFormFacade _facade;
    private readonly IStringLocalizer<CreditorsTranslation> _myTrad;
    private readonly NavigationManager _navigationManager;
    private readonly AdsToastService _toast;

    /// <summary>
    /// Set by InitFormAsync and read by the save branch, the title, GetIsCodiReadOnly and
    /// IsEliminarModelButtonEnabled, so it must be set before any of those are used.
    /// </summary>
    private FormAction _formAction;
    /// <summary>
    /// True only when parameter 1 holds exactly "S"; an absent parameter or any other value hides
    /// the SII section.
    /// </summary>
    private bool _mostrarModulSii;
    /// <summary>
    /// Prefix that limits the account list to the creditors' branch of accounts, read once per
    /// InitFormAsync.
    /// </summary>
    private string _codiCompteCreditors = string.Empty;
    private bool _tancarPopupVisible;

    public CreditorFormController(ICreditorFormFacade facade, IStringLocalizer<CreditorsTranslation> trad,
        NavigationManager navigationManager, AdsToastService toast)
    {
        _facade = facade;
        _myTrad = trad;
        _navigationManager = navigationManager;
        _toast = toast;
    }

    /// <summary>
    /// Stays null when InitFormAsync stops because the record does not exist, so the form has
    /// nothing to bind to.
    /// </summary>
    public CreditorModel? EditModel { get; private set; }
    /// <summary>
    /// Raised during loading and saving; GetCanSave is its negation, so the save button is off
    /// while either runs.
    /// </summary>
    public bool IsLoadingForm { get; private set; }
    public int ActiveTabIndex { get; set; }
    public bool ExpandGroups { get; private set; } = true;
    public bool IsValidationFlyoutButtonVisible { get; private set; }
    public bool IsValidationFlyoutOpen { get; private set; }
    /// <summary>
    /// Add and Clone edit a creditor that is not stored yet, so there is nothing to delete.
    /// </summary>
    public bool IsEliminarModelButtonEnabled => _formAction == FormAction.Update;
    public bool MostrarEliminarModelPopupVisible { get; private set; }
    public char IbanPlaceHolder { get; set; } = '_';

    /// <summary>
    /// Every list starts empty and is filled from the facade the first time its dropdown opens,
    /// then again on each later opening.
    /// </summary>
    public List<FormaPagoMinimalRes> FormesPagoDataSource { get; private set; } = new();
    public List<TipusCreditorMinimalRes> TipusCreditorsDataSource { get; private set; } = new();
    public List<ModalitatIvaMinimalRes> ModIvesDataSource { get; private set; } = new();
    public List<MonedaMinimalRes> MonedesDataSource { get; private set; } = new();
    public List<BancEmpreMinimalRes> BancsEmpreDataSource { get; private set; } = new();
    public List<BancMinimalRes> BancsDataSource { get; private set; } = new();
    public List<PaisMinimalRes> PaisosBancDataSource { get; private set; } = new();
    public List<PaisMinimalRes> PaisosDataSource { get; private set; } = new();
    public List<SiiIdTypeMinimalRes> SiiIdTypeDataSource { get; private set; } = new();
    public List<ClasseTercerTypeWrapper> ClasseTercerEnumDataSource { get; private set; } = new();

    #region init
    /// <summary>
    /// Add builds a new model; Update and Clone load the record once it is known to exist for the
    /// session, else the error shows and no form does.
    /// </summary>
    public async Task InitFormAsync(FormAction formAction, Guid id)
    {
        // Raised before the existence check so the page shows loading during the whole call; the
        // finally block lowers it on the early return and on an exception alike.
        IsLoadingForm = true;
        try
        {
            // Stored before the check, so the title and the read-only state follow the requested
            // action even when the record turns out to be missing.
            _formAction = formAction;
            // Add has no stored record, so only Update and Clone ask the facade whether the Id
            // exists for the configured company.
            if (formAction != FormAction.Add && !await ValidaRegistreExisteixPerSessioAsync(id))
            {
                // Returning here leaves EditModel as it was, which is null on a first open.
                _toast.Show(BuscarTrad("El registre no existeix"), true);
                return;
            }

            // Both parameters are read on every init, including the reload that follows a
            // successful add.
            _mostrarModulSii = (await _facade.ParametreDataAsync(CodiParametreModulSii)).Valor == "S";
            _codiCompteCreditors = (await _facade.ParametreDataAsync(CodiParametreCompteCreditors)).Valor;
            // The default arm covers Clone and any other action value, so any value besides Add
            // and Update loads through the clone request.
            EditModel = formAction switch
            {
                FormAction.Add => await _facade.InitAltaModelAsync(),
                FormAction.Update => await _facade.InitModificarModelAsync(id),
                _ => await _facade.InitClonarModelAsync(id)
            };
            // Takes the snapshot that IsDirty compares against, so a freshly loaded model reads as
            // unchanged even though the loaders set fields on it.
            EditModel.SetIsClean();
        }
        finally
        {
            IsLoadingForm = false;
        }
    }

    public Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id) => _facade.ValidaRegistreExisteixPerSessioAsync(id);

    /// <summary>
    /// The code can be typed only while the creditor is not stored yet, that is on Add and Clone.
    /// </summary>
    public bool GetIsCodiReadOnly() => _formAction == FormAction.Update;

    /// <summary>
    /// The titles are localizer keys, so translations are looked up by these exact texts.
    /// </summary>
    public string SetejaToolbarTitle() => BuscarTrad(_formAction switch
    {
        FormAction.Add => "Alta creditor",
        FormAction.Update => "Modificar creditor",
        _ => "Clonar creditor"
    });

    public bool GetMostrarModulSII() => _mostrarModulSii;

    public string BuscarTrad(string text) => _myTrad[text];

    public void CanviarEstatGroups() => ExpandGroups = !ExpandGroups;
    #endregion

    #region guardar
    /// <summary>
    /// Depends only on loading, not on validity; the form's validation decides between the valid
    /// and the invalid handler.
    /// </summary>
    public bool GetCanSave() => !IsLoadingForm;

    /// <summary>
    /// Add and Clone send the add and go on as the edit of the new creditor; Update sends the
    /// change and the model is clean again.
    /// </summary>
    public async Task HandleValidSubmitAsync()
    {
        // A valid submit closes the validation flyout that an earlier invalid submit opened, and
        // hides its button.
        IsValidationFlyoutButtonVisible = false;
        IsValidationFlyoutOpen = false;
        IsLoadingForm = true;
        try
        {
            // Clone goes down the add path, because it saves a new creditor.
            if (_formAction == FormAction.Update)
            {
                var result = await _facade.ModificarAsync(EditModel!);
                // The second argument marks the toast as an error whenever the facade reports a
                // failure.
                _toast.Show(result.Message, !result.Succeeded);
                // The snapshot is retaken only on success, so a failed save stays dirty and
                // closing the form still asks first.
                if (result.Succeeded) EditModel!.SetIsClean();
            }
            else
            {
                var result = await _facade.AltaAsync(EditModel!);
                _toast.Show(result.Message, !result.Succeeded);
                // Reloading with Update and the new Id switches the form to editing the stored
                // creditor. This turns on delete, makes the code read-only, changes the title and
                // makes the model clean.
                if (result.Succeeded) await InitFormAsync(FormAction.Update, result.Data!.Id);
            }
        }
        finally
        {
            IsLoadingForm = false;
        }
    }

    public Task HandleInvalidSubmitAsync()
    {
        // Both the flyout and its toggle button become visible; CanviarEstatValidationFlyout and
        // TancarValidationFlyout then act on the open state only.
        IsValidationFlyoutButtonVisible = true;
        IsValidationFlyoutOpen = true;
        return Task.CompletedTask;
    }

    public void CanviarEstatValidationFlyout() => IsValidationFlyoutOpen = !IsValidationFlyoutOpen;

    public void TancarValidationFlyout() => IsValidationFlyoutOpen = false;
    #endregion

    #region eliminar
    public Task EliminarModelAsync()
    {
        // Opens the confirmation only; the delete is sent by OnAcceptEliminarModelAsync.
        MostrarEliminarModelPopupVisible = true;
        return Task.CompletedTask;
    }

    public async Task OnAcceptEliminarModelAsync()
    {
        // The popup closes before the request is sent; on failure the form stays open with the
        // error toast.
        MostrarEliminarModelPopupVisible = false;
        var result = await _facade.EliminarAsync(EditModel!);
        _toast.Show(result.Message, !result.Succeeded);
        // The page is left only after a delete that succeeded.
        if (result.Succeeded) _navigationManager.NavigateTo("/");
    }

    public Task OnRejectEliminarModelAsync()
    {
        MostrarEliminarModelPopupVisible = false;
        return Task.CompletedTask;
    }
    #endregion

    #region tancar
    /// <summary>
    /// Leaves the form, asking first when the model has unsaved changes.
    /// </summary>
    public Task TancarFormAsync()
    {
        // With no loaded model, as after a missing record, the comparison is false and the form
        // closes at once.
        if (EditModel?.IsDirty == true)
            _tancarPopupVisible = true;
        else
            _navigationManager.NavigateTo("/");
        return Task.CompletedTask;
    }

    public bool GetTancarPopupVisible() => _tancarPopupVisible;

    public Task OnAcceptTancarAsync()
    {
        // Accepting discards the unsaved changes and leaves the page.
        _tancarPopupVisible = false;
        _navigationManager.NavigateTo("/");
        return Task.CompletedTask;
    }

    public Task OnRejectTancarAsync()
    {
        _tancarPopupVisible = false;
        return Task.CompletedTask;
    }
    #endregion

    #region selections
    /// <summary>
    /// The bank country follows the creditor's country, as the builder sets it.
    /// </summary>
    public Task OnSelectedPaisEventHandlerAsync(PaisMinimalRes pais)
    {
        // Setting PaisBanc through its property also copies the country code into CodiPaisBanc.
        EditModel!.PaisBanc = pais;
        return Task.CompletedTask;
    }

    public Task OnSelectedBancEventHandlerAsync(BancMinimalRes banc)
    {
        // The codes are written directly, so the Banc object is left unchanged. The new CodiBanc
        // also shows in CodiIbanNormalitzat, in characters 4 to 7 of that text.
        EditModel!.CodiBanc = banc.CodiBanc;
        EditModel.BicSepa = banc.BicSepa;
        return Task.CompletedTask;
    }
    #endregion

    #region dropdowns
    /// <summary>
    /// Each of these handlers loads on opening (true) and ignores closing (false), so the list is
    /// read again every time it opens.
    /// </summary>
    public async Task OnDropDownModalitatIvaVisibleChangedAsync(bool value)
    {
        if (value) ModIvesDataSource = await _facade.ModalitatIvaCmbDataAsync();
    }

    public async Task OnDropDownTipusCreditorVisibleChangedAsync(bool value)
    {
        if (value) TipusCreditorsDataSource = await _facade.TipusCreditorCmbDataAsync();
    }

    public async Task OnDropDownPaisVisibleChangedAsync(bool value)
    {
        if (value) PaisosDataSource = await _facade.PaisCmbDataAsync();
    }

    public async Task OnDropDownMonedaVisibleChangedAsync(bool value)
    {
        if (value) MonedesDataSource = await _facade.MonedaCmbDataAsync();
    }

    public async Task OnDropDownFormaPagoVisibleChangedAsync(bool value)
    {
        if (value) FormesPagoDataSource = await _facade.FormaPagoCmbDataAsync();
    }

    public async Task OnDropDownBancVisibleChangedAsync(bool value)
    {
        if (value) BancsDataSource = await _facade.BancCmbDataAsync();
    }

    /// <summary>
    /// Uses the same country query as the creditor's country but keeps its own list, so the two
    /// dropdowns load separately.
    /// </summary>
    public async Task OnDropDownPaisBancVisibleChangedAsync(bool value)
    {
        if (value) PaisosBancDataSource = await _facade.PaisCmbDataAsync();
    }

    public async Task OnDropDownBancEmpreVisibleChangedAsync(bool value)
    {
        if (value) BancsEmpreDataSource = await _facade.BancEmpreCmbDataAsync();
    }

    public async Task OnDropDownSiiIdTypeVisibleChangedAsync(bool value)
    {
        if (value) SiiIdTypeDataSource = await _facade.SiiIdTypeCmbDataAsync();
    }

    /// <summary>
    /// Unlike the other lists, this one is returned to the caller and not stored, and it holds only
    /// the company's accounts under the creditors' prefix.
    /// </summary>
    public async Task<IEnumerable<CompteMinimalRes>> OnDropDownCompteVisibleChangedAsync()
        => await _facade.ComptesCreditorsCmbDataAsync(_codiCompteCreditors);

    /// <summary>
    /// The class list comes from the enum in memory, without a database read.
    /// </summary>
    public async Task OnDropDownClasseVisibleChangedAsync(bool value)
    {
        if (value) ClasseTercerEnumDataSource = await _facade.CreditorClasseIdEnumCmbDataAsync();
    }
    #endregion
}
