/*
 * Handles the MediatR request that creates a creditor. Handle passes MainHandleAsync to
 * ExecuteHandlerAsync with ReadCommitted isolation and receives a context and a transaction.
 * MainHandleAsync validates the request, maps it to a new Creditor entity, saves it, and commits
 * or rolls back depending on the save result. The created entity is kept in a field so that the
 * success response can report its generated Id and key pair. Failure responses carry DbIResult as
 * their code, and messages are localized by mapping the database result to a message key.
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
using MyApp.Creditors.StdSharedPlugin.Data.Requests;
using MyApp.Domain.Entities;
using System.Data;


#pragma warning disable IDE0130
namespace MyApp.Creditors.StdFormPlugin.Commands.Add;
#pragma warning restore IDE0130

internal class AltaCreditorReqHandler : AltaReqHandlerBase<Creditor, AltaCreditorReq, AltaCreditorRes>, IRequestHandler<AltaCreditorReq, Result<AltaCreditorRes>>
{
    private readonly ILogger<AltaCreditorReqHandler> _logger;
    private readonly IStringLocalizer<CreditorsTranslation> _myTrad;
    private readonly IValidator<AltaCreditorReq> _validator;

    /// <summary>
    /// Set by MainHandleAsync before saving and read by CreateSuccedResponse. While it is null, the
    /// response falls back to Guid.Empty and zero keys.
    /// </summary>
    private Creditor? registre = null;

    public AltaCreditorReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<CreditorsTranslation> trad,
        ILogger<AltaCreditorReqHandler> logger,
        IValidator<AltaCreditorReq> validator
        ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        // Registers MainHandleAsync as the body that ExecuteHandlerAsync runs with the context and
        // transaction.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "AltaCreditorReqHandler";
    }

    #region methods
    public async Task<Result<AltaCreditorRes>> Handle(AltaCreditorReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<AltaCreditorRes>> MainHandleAsync(AltaCreditorReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req);
        // A failed validation passes -1 to FailedResponseAsync before anything is added to the
        // context or saved.
        if (validationResult.IsValid == false)
        {
            return await FailedResponseAsync(-1);
        }

        // The entity is stored in registre before AddAsync so that CreateSuccedResponse can later
        // read its Id and keys.
        registre = CreateCreditor(req);
        await ctx.AddAsync(registre);

        // The save result is kept in DbIResult because CreateFailedResponse reads that field for
        // its ResultCode. IsDbSuccess then chooses between commit and rollback.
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
    /// Maps every request field onto the Creditor constructor by position, with a freshly generated
    /// Guid as the Id. Argument order must match the constructor's parameter order, since many
    /// neighbouring parameters share a type and a swap would still compile.
    /// </summary>
    private Creditor CreateCreditor(AltaCreditorReq req)
    {
        return new Creditor(
            Guid.NewGuid(),
            req.CodiEmpresa,
            req.CodiCreditor,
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
    /// ResultCode 1 marks success. Id and the key pair come from the saved entity: company 3 with
    /// creditor 120 gives PkeysDto CodiEmpresa 3, CodiCreditor 120.
    /// </summary>
    public override AltaCreditorRes CreateSuccedResponse(string message) => new()
    {
        ResultCode = 1,
        ResultMessage = message,
        Id = registre == null ? Guid.Empty : registre.Id,
        PkeysDto = new CreditorPkeysReq { CodiEmpresa = registre == null ? 0 : registre.CodiEmpresa, CodiCreditor = registre == null ? 0 : registre.CodiCreditor }
    };

    /// <summary>
    /// ResultCode mirrors DbIResult rather than a fixed value, so the caller sees the result code
    /// held when the failure occurred.
    /// </summary>
    public override AltaCreditorRes CreateFailedResponse(string message) => new()
    { ResultCode = DbIResult, ResultMessage = message };

    /// <summary>
    /// Turns a database result code into a message key through DbResultsMap, then into localized
    /// text.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }
    #endregion
}
