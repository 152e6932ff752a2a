/*
 * Handles the request that edits an existing creditor. Handle gives MainHandleAsync to
 * ExecuteHandlerAsync with ReadCommitted isolation. MainHandleAsync validates the request, loads
 * the creditor by company and creditor code, and copies the editable request fields onto it. It
 * then saves, committing when IsDbSuccess accepts the result and rolling back otherwise. Responses
 * use 1 for success and the current DbIResult for failure, with messages localized through
 * DbResultsMap.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Common.Wrapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Creditors.StdFormPlugin.Data.Responses;
using MyApp.Creditors.StdFormPlugin.Infrastructure;
using MyApp.Creditors.StdSharedPlugin.App.Translations;
using MyApp.Domain.Entities;
using System.Data;


#pragma warning disable IDE0130
namespace MyApp.Creditors.StdFormPlugin.Commands.Edit;
#pragma warning restore IDE0130

internal class ModificarCreditorReqHandler : ModificarReqHandlerBase<Creditor, ModificarCreditorReq, ModificarCreditorRes>, IRequestHandler<ModificarCreditorReq, Result<ModificarCreditorRes>>
{
    private readonly ILogger<ModificarCreditorReqHandler> _logger;
    private readonly IStringLocalizer<CreditorsTranslation> _myTrad;
    private readonly IValidator<ModificarCreditorReq> _validator;

    public ModificarCreditorReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        ILogger<ModificarCreditorReqHandler> logger,
        IStringLocalizer<CreditorsTranslation> trad,
        IValidator<ModificarCreditorReq> validator
        ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ModificarCreditorReqHandler";
    }

    public async Task<Result<ModificarCreditorRes>> Handle(ModificarCreditorReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync<ModificarCreditorReq>(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<ModificarCreditorRes>> MainHandleAsync(ModificarCreditorReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req);
        // Invalid requests fail with -1 before the entity is loaded or changed.
        if (validationResult.IsValid == false)
        {
            return await FailedResponseAsync(-1);
        }

        // Key values follow the key order, company first and then creditor; swapping them would
        // target another row.
        var creditor = await ctx.FindAsync<Creditor>([req.CodiEmpresa, req.CodiCreditor]);
        // When no row matches, the failure carries the current DbIResult, because no save has run
        // yet in this call; the transaction is not rolled back on this path.
        if (creditor == null) return await FailedResponseAsync(DbIResult);

        // Changes the loaded entity in place with no explicit update call, so the save relies on
        // the context tracking the entity that FindAsync returned.
        ModificarCreditor(creditor, req);

        // The result is stored in DbIResult so that a failure response reports it as ResultCode.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);
        if (IsDbSuccess(DbIResult))
        {
            await tx.CommitAsync();
            return await SuccedResponseAsync();
        }
        await tx.RollbackAsync();
        return await FailedResponseAsync(DbIResult);
    }

    /// <summary>
    /// Copies the request onto the entity through Creditor.ModificarCreditor. Company and creditor
    /// code are not passed, so the key of the record stays as found. Arguments are positional and
    /// must follow that method's parameter order, since adjacent parameters of the same type would
    /// still compile if swapped.
    /// </summary>
    private static void ModificarCreditor(Creditor creditor, ModificarCreditorReq req)
    {
        creditor.ModificarCreditor(
                req.NomFiscal,
                req.RaoSocial,
                req.CodiAdreca,
                req.CodiPais,
                req.CodiPostal,
                req.Poblacio,
                req.Provincia,
                req.PersonaContacte,
                req.Email,
                req.Cif,
                req.Telefon,
                req.Fax,
                req.CodiTipusCreditor,
                req.CodiFormaPago,
                req.DiaFixe1,
                req.DiaFixe2,
                req.CodiBanc,
                req.Sucursal,
                req.DigitControl,
                req.NumCompta,
                req.DireccioBanc,
                req.PoblacioBanc,
                req.DescompteEspecial,
                req.DescompteProntoPago,
                req.RetencioIrpf,
                req.Financiacio,
                req.CodiCompteComptable,
                req.CodiModalitatIva,
                req.CodiIdioma,
                req.CodiMonedaFactura,
                req.CodiBancPrevist,
                req.Observacio,
                req.Actiu,
                req.CodiPaisBanc,
                req.Iban,
                req.BancEstranger,
                req.NomBancEstranger,
                req.BicSepa,
                req.CodiIban,
                req.CodiClasseCreditor,
                req.CodiSiiIdType
            );
    }

    /// <summary>
    /// ResultCode 1 signals success. Unlike creation, no Id or keys are returned, because the
    /// caller already supplied them.
    /// </summary>
    public override ModificarCreditorRes CreateSuccedResponse(string message) => new()
    { ResultCode = 1, ResultMessage = message };

    /// <summary>
    /// ResultCode mirrors DbIResult rather than a fixed failure value.
    /// </summary>
    public override ModificarCreditorRes CreateFailedResponse(string message) => new()
    { ResultCode = DbIResult, ResultMessage = message };

    /// <summary>
    /// Result code to message key through DbResultsMap, then to localized text.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }
}
