/*
 * Serves the creditor form in two ways. Saves and record loads become MediatR requests. Existence
 * checks and lists are read directly, each on a short-lived database context. The configured
 * company limits the existence check, the accounts and the company banks. A new model is built in
 * memory; an edited or cloned one is loaded by a request and then completed with the list objects
 * the handlers leave empty.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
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
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Common.Wrapper;
using MyApp.Creditors.StdFormPlugin.Builders;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Creditors.StdFormPlugin.Data.Responses;
using MyApp.Creditors.StdSharedPlugin.App.Translations;
using MyApp.Domain.Entities;

namespace MyApp.Creditors.StdFormPlugin.Facades;

/// <summary>
/// Sends the form's requests through MediatR and reads its lists. The working company is the
/// setting CodiEmpresa.
/// </summary>
public class CreditorFormFacade : ICreditorFormFacade
{
    private readonly IMediator _mediator;
    private readonly IMapper _mapper;
    private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
    private readonly IStringLocalizer<CreditorsTranslation> _myTrad;
    /// <summary>
    /// Read once at construction; a missing CodiEmpresa setting reads as 0.
    /// </summary>
    private readonly int _codiEmpresa;

    public CreditorFormFacade(IMediator mediator, IMapper mapper, IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<CreditorsTranslation> trad, IConfiguration configuration)
    {
        _mediator = mediator;
        _mapper = mapper;
        _dbCtxWrapperFactory = dbCtxWrapperFactory;
        _myTrad = trad;
        _codiEmpresa = configuration.GetValue<int>("CodiEmpresa");
    }

    #region master
    public async Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id)
    {
        // The context is disposed when the method ends, after the query has run.
        await using var ctx = _dbCtxWrapperFactory.Create();
        // The Id must also belong to the configured company, so a creditor of another company
        // counts as missing.
        return await ctx.Set<Creditor>().AnyAsync(c => c.Id == id && c.CodiEmpresa == _codiEmpresa);
    }
    #endregion

    #region init Models
    /// <summary>
    /// No database read here: the builder gets the company before the director builds the minimal
    /// model, and the task is already complete when returned.
    /// </summary>
    public Task<CreditorModel> InitAltaModelAsync()
    {
        var builder = new CreditorModelBuilder();
        var director = new CreditorModelDirector { Builder = builder };
        builder.AssignaDadesTreball(_codiEmpresa);
        director.BuildMinimal(new CompteMinimalRes(), true);
        return Task.FromResult(builder.GetModel());
    }

    /// <summary>
    /// Only the result's Data is used, so a failed load reaches CompletaModelAsync as null and
    /// skips the lookups.
    /// </summary>
    public async Task<CreditorModel> InitModificarModelAsync(Guid id)
        => await CompletaModelAsync((await _mediator.Send(new ObtenirCreditorModificarReq { Id = id })).Data);

    public async Task<CreditorModel> InitClonarModelAsync(Guid id)
        => await CompletaModelAsync((await _mediator.Send(new ObtenirCreditorClonarReq { Id = id })).Data);

    /// <summary>
    /// Finds the objects that no handler loads by their codes, so that their lists show the
    /// stored values.
    /// </summary>
    private async Task<CreditorModel> CompletaModelAsync(CreditorModel? model)
    {
        // A null model is returned as it is, without any list queries.
        if (model is not null)
        {
            // When no type matches, the setter receives null and CodiTipusCreditor is left
            // untouched.
            model.TipusCreditor = (await TipusCreditorCmbDataAsync()).FirstOrDefault(t => t.CodiTipusCreditor == model.CodiTipusCreditor);
            // The stored code serves as the prefix, so the list holds that account and any longer
            // codes that start with it. The exact match then picks the stored account itself.
            model.CompteComptable = (await ComptesCreditorsCmbDataAsync(model.CodiCompteComptable)).FirstOrDefault(c => c.CodiCompte == model.CodiCompteComptable);
        }
        return model!;
    }
    #endregion

    #region save
    /// <summary>
    /// AutoMapper builds the request from the model's properties, so the property names must match
    /// the request's.
    /// </summary>
    public async Task<Result<AltaCreditorRes>> AltaAsync(CreditorModel model)
        => await _mediator.Send(_mapper.Map<AltaCreditorReq>(model));

    public async Task<Result<ModificarCreditorRes>> ModificarAsync(CreditorModel model)
        => await _mediator.Send(_mapper.Map<ModificarCreditorReq>(model));

    /// <summary>
    /// Delete is sent by company and creditor code, not by Id.
    /// </summary>
    public async Task<Result<EliminarCreditorRes>> EliminarAsync(CreditorModel model)
        => await _mediator.Send(new EliminarCreditorReq { CodiEmpresa = model.CodiEmpresa, CodiCreditor = model.CodiCreditor });
    #endregion

    #region Dropdown
    /// <summary>
    /// Every list is ordered by its code and projects only the columns the dropdowns show.
    /// </summary>
    public Task<List<PaisMinimalRes>> PaisCmbDataAsync()
        => LlistaAsync(ctx => ctx.Set<Pais>().OrderBy(p => p.CodiPais)
            .Select(p => new PaisMinimalRes { CodiPais = p.CodiPais, NomPais = p.NomPais }));

    public Task<List<TipusCreditorMinimalRes>> TipusCreditorCmbDataAsync()
        => LlistaAsync(ctx => ctx.Set<TipusCreditor>().OrderBy(t => t.CodiTipusCreditor)
            .Select(t => new TipusCreditorMinimalRes { CodiTipusCreditor = t.CodiTipusCreditor, Descripcio = t.Descripcio }));

    public Task<List<MonedaMinimalRes>> MonedaCmbDataAsync()
        => LlistaAsync(ctx => ctx.Set<Moneda>().OrderBy(m => m.CodiMoneda)
            .Select(m => new MonedaMinimalRes { CodiMoneda = m.CodiMoneda, NomMoneda = m.NomMoneda }));

    /// <summary>
    /// Prefix match within the configured company: with prefix "40", accounts "400" and "4001" are
    /// listed but "410" is not.
    /// </summary>
    public Task<List<CompteMinimalRes>> ComptesCreditorsCmbDataAsync(string codiCompteCreditors)
        => LlistaAsync(ctx => ctx.Set<Compte>()
            .Where(c => c.CodiEmpresa == _codiEmpresa && c.CodiCompte.StartsWith(codiCompteCreditors)).OrderBy(c => c.CodiCompte)
            .Select(c => new CompteMinimalRes { CodiCompte = c.CodiCompte, NomCompte = c.NomCompte }));

    public Task<List<FormaPagoMinimalRes>> FormaPagoCmbDataAsync()
        => LlistaAsync(ctx => ctx.Set<FormaPago>().OrderBy(f => f.CodiFormaPago)
            .Select(f => new FormaPagoMinimalRes { CodiFormaPago = f.CodiFormaPago, NomFormaPago = f.NomFormaPago, TipusEfecteCobrament = f.TipusEfecteCobrament }));

    public Task<List<ModalitatIvaMinimalRes>> ModalitatIvaCmbDataAsync()
        => LlistaAsync(ctx => ctx.Set<ModalitatIva>().OrderBy(m => m.CodiModalitatIva)
            .Select(m => new ModalitatIvaMinimalRes { CodiModalitatIva = m.CodiModalitatIva, Descripcio = m.Descripcio }));

    public Task<List<BancMinimalRes>> BancCmbDataAsync()
        => LlistaAsync(ctx => ctx.Set<Banc>().OrderBy(b => b.CodiBanc)
            .Select(b => new BancMinimalRes { CodiBanc = b.CodiBanc, NomBanc = b.NomBanc, BicSepa = b.BicSepa }));

    /// <summary>
    /// Only the configured company's banks are listed.
    /// </summary>
    public Task<List<BancEmpreMinimalRes>> BancEmpreCmbDataAsync()
        => LlistaAsync(ctx => ctx.Set<BancEmpresa>().Where(b => b.CodiEmpresa == _codiEmpresa).OrderBy(b => b.CodiBancEmpresa)
            .Select(b => new BancEmpreMinimalRes { CodiEmpresa = b.CodiEmpresa, CodiBancEmpresa = b.CodiBancEmpresa, NomBanc = b.NomBanc }));

    /// <summary>
    /// A parameter that has no row answers with an empty value.
    /// </summary>
    public async Task<ParametreMinimalRes> ParametreDataAsync(int codiParametre)
        => (await LlistaAsync(ctx => ctx.Set<Parametre>().Where(p => p.CodiParametre == codiParametre)
            .Select(p => new ParametreMinimalRes { CodiParametre = p.CodiParametre, Valor = p.Valor }))).FirstOrDefault()
            ?? new ParametreMinimalRes { CodiParametre = codiParametre };

    public Task<List<SiiIdTypeMinimalRes>> SiiIdTypeCmbDataAsync()
        => LlistaAsync(ctx => ctx.Set<SiiIdType>().OrderBy(s => s.CodiSiiIdType)
            .Select(s => new SiiIdTypeMinimalRes { CodiSiiIdType = s.CodiSiiIdType, NomSiiIdType = s.NomSiiIdType }));

    /// <summary>
    /// One entry per enum value, in the order Enum.GetValues gives. Each text is the localized Name
    /// of the value's DisplayAttribute, and a null Name looks up an empty key.
    /// </summary>
    public Task<List<ClasseTercerTypeWrapper>> CreditorClasseIdEnumCmbDataAsync()
        => Task.FromResult(Enum.GetValues<ClasseTercerEnum>()
            .Select(t => new ClasseTercerTypeWrapper
            {
                Type = t,
                DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
            })
            .ToList());

    /// <summary>
    /// The query runs and is turned into a list before the context is disposed at the end of this
    /// method, so callers receive plain lists and no live query.
    /// </summary>
    private async Task<List<T>> LlistaAsync<T>(Func<IDbCtxWrapper, IQueryable<T>> query)
    {
        await using var ctx = _dbCtxWrapperFactory.Create();
        return await query(ctx).ToListAsync();
    }
    #endregion
}
