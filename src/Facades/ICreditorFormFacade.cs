/*
 * Declares the data access the creditor form relies on. It combines the generic create, modify and
 * delete facades for CreditorModel with their response types. It adds a session existence check,
 * three initial-model loaders (one with no argument and two taking a record id), and one loader
 * per dropdown, most of which return unfiltered lists.
 */
using MyApp.Common.Enums;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Creditors.StdFormPlugin.Data.Responses;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ParametreFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Features.TipusCreditorFeatures.Projections;

namespace MyApp.Creditors.StdFormPlugin.Facades;

public interface ICreditorFormFacade :
    IAltaFormFacade<AltaCreditorRes, CreditorModel>,
    IModificarFormFacade<ModificarCreditorRes, CreditorModel>,
    IEliminarFormFacade<EliminarCreditorRes, CreditorModel>
{
    #region master    
    Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id);
    #endregion

    #region init Models
    /// <summary>
    /// The creation model needs no id, while the modify and clone models are both loaded from an
    /// existing record's Guid.
    /// </summary>
    Task<CreditorModel> InitAltaModelAsync();
    Task<CreditorModel> InitModificarModelAsync(Guid id);
    Task<CreditorModel> InitClonarModelAsync(Guid id);
    #endregion

    #region Dropdown        
    Task<List<PaisMinimalRes>> PaisCmbDataAsync();
    Task<List<TipusCreditorMinimalRes>> TipusCreditorCmbDataAsync();
    Task<List<MonedaMinimalRes>> MonedaCmbDataAsync();
    /// <summary>
    /// The only list loader that takes a filter: the account options depend on the creditors
    /// account code passed in.
    /// </summary>
    Task<List<CompteMinimalRes>> ComptesCreditorsCmbDataAsync(string codiCompteCreditors);
    Task<List<FormaPagoMinimalRes>> FormaPagoCmbDataAsync();
    Task<List<ModalitatIvaMinimalRes>> ModalitatIvaCmbDataAsync();
    Task<List<BancMinimalRes>> BancCmbDataAsync();
    Task<List<BancEmpreMinimalRes>> BancEmpreCmbDataAsync();
    /// <summary>
    /// Returns a single parameter record for the given code rather than a list.
    /// </summary>
    Task<ParametreMinimalRes> ParametreDataAsync(int codiParametre);
    Task<List<SiiIdTypeMinimalRes>> SiiIdTypeCmbDataAsync();
    Task<List<ClasseTercerTypeWrapper>> CreditorClasseIdEnumCmbDataAsync();
    #endregion
}
