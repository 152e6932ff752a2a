/*
 * Loads one creditor by Id and returns it as a CreditorModel meant as the starting point for a
 * copy. Handle hands the request to the base class's ExecuteHandlerAsync with read-committed
 * isolation, and that method calls MainHandleAsync through MainHandleDelegate with a context and a
 * transaction. MainHandleAsync queries the creditor with its related entities and maps it with
 * AutoMapper. It then clears the identity and fills the company bank, SII id type and creditor
 * class from separate lookups. When nothing matches, a null model is still passed to
 * SuccedResponseAsync.
 */
using AutoMapper;
using MyApp.Common.Extensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.CreditorFeatures.Specifications;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Enums;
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
    public class ObtenirCreditorClonarReqHandler : SingleReqHandlerBase<ObtenirCreditorClonarReq, CreditorModel>, IRequestHandler<ObtenirCreditorClonarReq, Result<CreditorModel>>
    {
        private ILogger<ObtenirCreditorClonarReqHandler> _logger;
        private IStringLocalizer<CreditorsTranslation> _myTrad;
        private IMapper _mapper;

        public ObtenirCreditorClonarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<CreditorsTranslation> trad, ILogger<ObtenirCreditorClonarReqHandler> logger, IMapper mapper) : base(dbCtxWrapperFactory)
        {
            // Each injected service is required; a null one stops construction with
            // ArgumentNullException.
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
            _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");

            // ExecuteHandlerAsync receives MainHandleDelegate from Handle, so the delegate must be
            // assigned here before any request is handled.
            MainHandleDelegate = MainHandleAsync;

            MethodInvoker = "ObtenirCreditorClonarReqHandler";
        }

        public async Task<Result<CreditorModel>> Handle(ObtenirCreditorClonarReq req, CancellationToken cancellationToken)
        {
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }

        public async Task<Result<CreditorModel>> MainHandleAsync(ObtenirCreditorClonarReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            CreditorModel? model = null;

            // The Includes bring the related entities along for the AutoMapper map.
            // FirstOrDefaultAsync gives null when no creditor matches, and the model then stays
            // null.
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
                model = _mapper.Map<CreditorModel>(creditor);

                // Resetting Id to Guid.Empty and CodiCreditor to 0 strips the source creditor's
                // identity, while the other mapped values stay as copied.
                model.Id = Guid.Empty;
                model.CodiCreditor = 0;
                model.BancPrevist = await GetBancEmpresaAsync(ctx, creditor);

                model.SiiIdType = await GetSiiIdTypeAsync(ctx, creditor);
                model.ClasseCreditor = GetCreditorClasse(creditor);
            }

            return await SuccedResponseAsync(model);
        }

        /// <summary>
        /// FindAsync takes the composite key in order, company then bank. A miss gives an empty
        /// BancEmpreMinimalRes rather than null, so BancPrevist still receives an object.
        /// </summary>
        private async Task<BancEmpreMinimalRes?> GetBancEmpresaAsync(IDbCtxWrapper ctx, Creditor creditor)
        {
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

            // As with the bank lookup, a missing SiiIdType row yields an empty object rather than
            // null.
            return new SiiIdTypeMinimalRes();
        }



        /// <summary>
        /// Builds a wrapper for each ClasseTercerEnum value, translating the Name of its Display
        /// attribute, and returns the first whose Type equals CodiClasseCreditor, or null when none
        /// does. Because the sequence is lazy, values are only translated up to that match.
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
        /// These overrides give the base class translated messages for database result codes, via
        /// DbResultsMap and the creditor translations, and error logging through this handler's
        /// logger.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

        public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);

    }
}
