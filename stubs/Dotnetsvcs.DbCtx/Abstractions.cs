// Stand-in for the Dotnetsvcs.DbCtx.Abstractions package (not served by any registry): the
// database wrappers that the request handlers call, implemented in DbCtxWrapper.cs over EF Core.
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

namespace Dotnetsvcs.DbCtx.Abstractions
{
    public interface IDbCtxWrapperFactory
    {
        IDbCtxWrapper Create();
    }

    public interface IDbCtxWrapper : IAsyncDisposable
    {
        Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken = default);
        IQueryable<T> Set<T>() where T : class;
        Task<T?> FindAsync<T>(object[] keyValues) where T : class;
        Task AddAsync<T>(T entity) where T : class;
        void Remove<T>(T entity) where T : class;
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }
}

namespace Dotnetsvcs.DbCtx.Abstractions.Transactions
{
    public interface ITxWrapper : IAsyncDisposable
    {
        Task CommitAsync();
        Task RollbackAsync();
    }
}
