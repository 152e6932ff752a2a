/*
 * Handles the request that deletes a creditor identified by company and creditor code. Handle
 * gives MainHandleAsync to ExecuteHandlerAsync with ReadCommitted isolation. MainHandleAsync
 * validates the request, looks the row up by its composite key and removes it. It commits only
 * when the save result passes IsDbSuccess and otherwise rolls back. Responses use 1 for success
 * and the current DbIResult for failure, with messages localized through DbResultsMap.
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


#pragma warning disable IDE0130 // Namespace does not match folder structure
namespace MyApp.Creditors.StdFormPlugin.Commands.Delete;
#pragma warning restore IDE0130 // Namespace does not match folder structure

internal class EliminarCreditorReqHandler : EliminarReqHandlerBase<Creditor, EliminarCreditorReq, EliminarCreditorRes>, IRequestHandler<EliminarCreditorReq, Result<EliminarCreditorRes>>
{
    private readonly ILogger<EliminarCreditorReqHandler> _logger;
    private readonly IStringLocalizer<CreditorsTranslation> _myTrad;
    private readonly IValidator<EliminarCreditorReq> _validator;

    public EliminarCreditorReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        ILogger<EliminarCreditorReqHandler> logger,
        IStringLocalizer<CreditorsTranslation> trad,
        IValidator<EliminarCreditorReq> validator
        ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "EliminarCreditorReqHandler";
    }

    public async Task<Result<EliminarCreditorRes>> Handle(EliminarCreditorReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync<EliminarCreditorReq>(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<EliminarCreditorRes>> MainHandleAsync(EliminarCreditorReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req);
        // Invalid requests fail with -1 before any lookup, so nothing is removed.
        if (validationResult.IsValid == false)
        {
            return await FailedResponseAsync(-1);
        }

        // Key values are given in key order, company first and then creditor; reversing them would
        // look up a different row.
        var creditor = await ctx.FindAsync<Creditor>([req.CodiEmpresa, req.CodiCreditor]);
        // A missing creditor fails with whatever DbIResult holds at this point, since no save has
        // run yet in this call; no rollback is issued on this path.
        if (creditor == null) return await FailedResponseAsync(DbIResult);

        ctx.Remove<Creditor>(creditor);

        // Remove only marks the entity. The delete reaches the database on this save, and its
        // result drives commit or rollback.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);
        if (IsDbSuccess(DbIResult))
        {
            await tx.CommitAsync();
            return await SuccedResponseAsync();
        }
        await tx.RollbackAsync();
        return await FailedResponseAsync(DbIResult);
    }

    public override EliminarCreditorRes CreateSuccedResponse(string message) => new()
    { ResultCode = 1, ResultMessage = message };

    /// <summary>
    /// ResultCode mirrors DbIResult, so a failed save reports the database code that caused it.
    /// </summary>
    public override EliminarCreditorRes CreateFailedResponse(string message) => new()
    { ResultCode = DbIResult, ResultMessage = message };

    /// <summary>
    /// Maps the result code to a message key through DbResultsMap, then to localized text.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }
}
