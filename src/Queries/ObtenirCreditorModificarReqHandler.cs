/*
 * Loads one creditor by Id and returns it as a CreditorModel for editing, with its Id and
 * CodiCreditor kept as stored. Handle passes the request to the base class's ExecuteHandlerAsync
 * under read-committed isolation, which runs MainHandleAsync through MainHandleDelegate with a
 * context and a transaction. MainHandleAsync reads the creditor with its related entities and maps
 * it with AutoMapper. It then adds the company bank, SII id type and creditor class from separate
 * lookups. If no creditor matches, SuccedResponseAsync still receives a null model.
 */
using AutoMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.CreditorFeatures.Specifications;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Creditors.StdFormPlugin.Infrastructure;
using MyApp.Creditors.StdSharedPlugin.App.Translations;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using System.ComponentModel.DataAnnotations;
using System.Data;



namespace MyApp.Creditors.StdFormPlugin.Queries
{
    public class ObtenirCreditorModificarReqHandler : SingleReqHandlerBase<ObtenirCreditorModificarReq, CreditorModel>, IRequestHandler<ObtenirCreditorModificarReq, Result<CreditorModel>>
    {
        private ILogger<ObtenirCreditorModificarReqHandler> _logger;
        private IStringLocalizer<CreditorsTranslation> _myTrad;
        private IMapper _mapper;

        public ObtenirCreditorModificarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<CreditorsTranslation> trad, ILogger<ObtenirCreditorModificarReqHandler> logger, IMapper mapper) : base(dbCtxWrapperFactory)
        {
            // A missing logger, localizer or mapper makes construction fail with
            // ArgumentNullException instead of failing later inside a request.
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
            _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");

            // Handle passes MainHandleDelegate to ExecuteHandlerAsync, so it has to be set here
            // before the first request arrives.
            MainHandleDelegate = MainHandleAsync;

            MethodInvoker = "ObtenirCreditorModificarReqHandler";
        }

        public async Task<Result<CreditorModel>> Handle(ObtenirCreditorModificarReq req, CancellationToken cancellationToken)
        {
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }

        public async Task<Result<CreditorModel>> MainHandleAsync(ObtenirCreditorModificarReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            CreditorModel? model = null;

            // The navigation properties are eagerly loaded so the entity-to-model map can use
            // them. FirstOrDefaultAsync returns null for an unknown Id, and no lookups run in that
            // case.
            var creditor = await ctx.Set<Creditor>()
                .Where(new GetCreditorPerIdSpc(req.Id).ToExpression())
                .Include(c => c.Pais)
                .Include(c => c.MonedaFactura)
                .Include(c => c.FormaPago)
                .Include(c => c.ModalitatIva)
                .Include(c => c.Banc)
                .Include(c => c.PaisBanc)
                .Include(c => c.SiiIdType)
                .FirstOrDefaultAsync(cancellationToken);

            if (creditor is not null)
            {
                // Unlike the clone query, the mapped Id and CodiCreditor are left untouched, so
                // the model still refers to the stored creditor.
                model = _mapper.Map<CreditorModel>(creditor);
                model.BancPrevist = await GetBancEmpresaAsync(ctx, creditor);
                model.SiiIdType = await GetSiiIdTypeAsync(ctx, creditor);
                model.ClasseCreditor = GetCreditorClasse(creditor);
            }

            return await SuccedResponseAsync(model);
        }

        private async Task<BancEmpreMinimalRes?> GetBancEmpresaAsync(IDbCtxWrapper ctx, Creditor creditor)
        {
            // The key values are given in key order, company code first, then bank code. When no
            // row is found, an empty BancEmpreMinimalRes is returned instead of null.
            var bancEmpresa = await ctx.FindAsync<BancEmpresa>([creditor.CodiEmpresa, creditor.CodiBancPrevist]);

            if (bancEmpresa is not null)
                return new BancEmpreMinimalRes
                {
                    CodiEmpresa = bancEmpresa.CodiEmpresa,
                    CodiBancEmpresa = bancEmpresa.CodiBancEmpresa,
                    NomBanc = bancEmpresa.NomBanc
                };

            return new BancEmpreMinimalRes();
        }

        private async Task<SiiIdTypeMinimalRes?> GetSiiIdTypeAsync(IDbCtxWrapper ctx, Creditor creditor)
        {
            var siiIdType = await ctx.FindAsync<SiiIdType>([creditor.CodiSiiIdType]);

            if (siiIdType is not null)
                return new SiiIdTypeMinimalRes
                {
                    CodiSiiIdType = siiIdType.CodiSiiIdType,
                    NomSiiIdType = siiIdType.NomSiiIdType
                };

            // A missing SiiIdType row likewise produces an empty object, not null.
            return new SiiIdTypeMinimalRes();
        }

        /// <summary>
        /// Wraps every ClasseTercerEnum value with the localized Name of its Display attribute and
        /// picks the first whose Type matches CodiClasseCreditor, or null if none matches. The lazy
        /// sequence stops translating once that match is found.
        /// </summary>
        private ClasseTercerTypeWrapper? GetCreditorClasse(Creditor creditor)
        {
            var ClassesTercer = Enum.GetValues(typeof(ClasseTercerEnum))
                .OfType<ClasseTercerEnum>()
                .Select(t => new ClasseTercerTypeWrapper
                {
                    Type = t,
                    DisplayText = _myTrad[(t.GetAttribute<DisplayAttribute>().Name ?? string.Empty)]
                });

            return ClassesTercer.Where(c => c.Type == creditor.CodiClasseCreditor).FirstOrDefault();
        }

        /// <summary>
        /// The base class gets messages for database result codes from DbResultsMap through the
        /// creditor translations, and logs errors with this handler's logger.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

        public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
    }
}
