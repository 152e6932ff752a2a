/*
 * Defines what the creditor form's view controller exposes to the Blazor UI, on top of the shared
 * base form, save and delete contracts. It covers start-up for a given form action and record id,
 * read-only and title helpers, the lists behind each dropdown, and handlers for dropdown
 * visibility and selection events. The DataSource properties have only getters, so the view binds
 * to them but cannot replace them. The visibility handlers receive the dropdown's new open state
 * as a bool.
 */
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.TipusCreditorFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;

#pragma warning disable IDE0130
namespace MyApp.Creditors.StdFormPlugin.Controllers;
#pragma warning restore IDE0130

public interface ICreditorFormController : IBaseFormController<CreditorModel, CreditorRootModel>, IGuardarFormController, IEliminarFormController
{
    /// <summary>
    /// Takes the form action together with the record id, so the same entry point serves each
    /// action the form supports.
    /// </summary>
    Task InitFormAsync(FormAction formAction, Guid id);
    bool GetIsCodiReadOnly();
    string SetejaToolbarTitle();
    /// <summary>
    /// Checks by Guid whether the record exists for the current session; ICreditorFormFacade
    /// declares the same check.
    /// </summary>
    Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id);

    bool GetMostrarModulSII();

    char IbanPlaceHolder { get; set; }
    public List<FormaPagoMinimalRes> FormesPagoDataSource { get; }
    public List<TipusCreditorMinimalRes> TipusCreditorsDataSource { get; }
    public List<ModalitatIvaMinimalRes> ModIvesDataSource { get; }
    public List<MonedaMinimalRes> MonedesDataSource { get; }
    public List<BancEmpreMinimalRes> BancsEmpreDataSource { get; }
    public List<BancMinimalRes> BancsDataSource { get; }
    /// <summary>
    /// Separate country lists back the bank country dropdown and the creditor country dropdown, so
    /// each can be filled on its own.
    /// </summary>
    public List<PaisMinimalRes> PaisosBancDataSource { get; }
    public List<PaisMinimalRes> PaisosDataSource { get; }
    public List<SiiIdTypeMinimalRes> SiiIdTypeDataSource { get; }
    public List<ClasseTercerTypeWrapper> ClasseTercerEnumDataSource { get; }

    /// <summary>
    /// Selection handlers receive the chosen projection itself rather than its code.
    /// </summary>
    public Task OnSelectedPaisEventHandlerAsync(PaisMinimalRes pais);
    public Task OnSelectedBancEventHandlerAsync(BancMinimalRes banc);
    public Task OnDropDownModalitatIvaVisibleChangedAsync(bool value);
    public Task OnDropDownTipusCreditorVisibleChangedAsync(bool value);
    public Task OnDropDownPaisVisibleChangedAsync(bool value);
    public Task OnDropDownMonedaVisibleChangedAsync(bool value);
    public Task OnDropDownFormaPagoVisibleChangedAsync(bool value);
    public Task OnDropDownBancVisibleChangedAsync(bool value);
    public Task OnDropDownPaisBancVisibleChangedAsync(bool value);
    public Task OnDropDownBancEmpreVisibleChangedAsync(bool value);
    public Task OnDropDownSiiIdTypeVisibleChangedAsync(bool value);
    /// <summary>
    /// Unlike the other dropdown handlers, this one takes no flag and returns the account options
    /// directly, so the caller gets the list instead of reading a DataSource property.
    /// </summary>
    Task<IEnumerable<CompteMinimalRes>> OnDropDownCompteVisibleChangedAsync();
    public Task OnDropDownClasseVisibleChangedAsync(bool value);
}
