using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Common.Wrapper;

namespace MyApp.Creditors.StdFormPlugin.Infrastructure;

/// <summary>
/// Runs a handler's MainHandleDelegate on a new database context, inside a transaction at the
/// handler's isolation level. An exception is logged, rolled back and answered as a failure.
/// </summary>
public abstract class ReqHandlerBase<TReq, TRes>
{
    /// <summary>
    /// The result code of a request that ended in an exception.
    /// </summary>
    private const int ExceptionResult = -2;

    private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;

    protected ReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory)
    {
        _dbCtxWrapperFactory = dbCtxWrapperFactory ?? throw new ArgumentNullException("DbCtxWrapperFactory not injected!");
    }

    public Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TRes>>> MainHandleDelegate { get; set; } = null!;

    /// <summary>
    /// The handler's name, written in front of the errors it logs.
    /// </summary>
    public string MethodInvoker { get; set; } = string.Empty;

    /// <summary>
    /// The rows the last save changed, or the code of the failure being answered.
    /// </summary>
    public int DbIResult { get; set; }

    public async Task<Result<TRes>> ExecuteHandlerAsync<TRequest>(TRequest req, IsolationLevel isolationLevel,
        Func<TRequest, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TRes>>> mainHandle, CancellationToken cancellationToken)
    {
        await using var ctx = _dbCtxWrapperFactory.Create();
        await using var tx = await ctx.BeginTransactionAsync(isolationLevel, cancellationToken);
        try
        {
            return await mainHandle(req, ctx, tx, cancellationToken);
        }
        catch (Exception ex)
        {
            LogError(ex, $"{MethodInvoker}: {ex.Message}");
            await tx.RollbackAsync();
            return await FailedResponseAsync(ExceptionResult);
        }
    }

    /// <summary>
    /// Keeps the code in DbIResult and answers a failure with its translated message.
    /// </summary>
    public abstract Task<Result<TRes>> FailedResponseAsync(int dbResult);

    public abstract string GetTranslation(int dbResult);

    public abstract void LogError(Exception ex, string message);
}

/// <summary>
/// The base of the handlers that save: a save is a success when it changed rows, and the answer
/// is the handler's response with the translated message of the code.
/// </summary>
public abstract class CommandReqHandlerBase<TEntity, TReq, TRes> : ReqHandlerBase<TReq, TRes>
{
    protected CommandReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory)
    {
    }

    public bool IsDbSuccess(int dbResult) => dbResult > 0;

    public Task<Result<TRes>> SuccedResponseAsync()
    {
        var message = GetTranslation(DbIResult);
        return Task.FromResult(Result<TRes>.Success(CreateSuccedResponse(message), message));
    }

    public override Task<Result<TRes>> FailedResponseAsync(int dbResult)
    {
        DbIResult = dbResult;
        var message = GetTranslation(dbResult);
        return Task.FromResult(Result<TRes>.Fail(CreateFailedResponse(message), message));
    }

    public abstract TRes CreateSuccedResponse(string message);

    public abstract TRes CreateFailedResponse(string message);
}

public abstract class AltaReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TEntity, TReq, TRes>
{
    protected AltaReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory)
    {
    }
}

public abstract class ModificarReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TEntity, TReq, TRes>
{
    protected ModificarReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory)
    {
    }
}

public abstract class EliminarReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TEntity, TReq, TRes>
{
    protected EliminarReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory)
    {
    }
}

/// <summary>
/// The base of the handlers that load one model.
/// </summary>
public abstract class SingleReqHandlerBase<TReq, TModel> : ReqHandlerBase<TReq, TModel>
{
    protected SingleReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory)
    {
    }

    public Task<Result<TModel>> SuccedResponseAsync(TModel? model) => Task.FromResult(Result<TModel>.Success(model, string.Empty));

    public override Task<Result<TModel>> FailedResponseAsync(int dbResult)
    {
        DbIResult = dbResult;
        return Task.FromResult(Result<TModel>.Fail(default, GetTranslation(dbResult)));
    }
}
