// Stand-in for the Dotnetsvcs.DbCtx package (not served by any registry): the EF Core
// implementations of IDbCtxWrapperFactory, IDbCtxWrapper and ITxWrapper.
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Dotnetsvcs.DbCtx;

public sealed class DbCtxWrapperFactory<TDbContext> : IDbCtxWrapperFactory where TDbContext : DbContext
{
    private readonly IDbContextFactory<TDbContext> _contextFactory;

    public DbCtxWrapperFactory(IDbContextFactory<TDbContext> contextFactory) => _contextFactory = contextFactory;

    public IDbCtxWrapper Create() => new DbCtxWrapper(_contextFactory.CreateDbContext());
}

public sealed class DbCtxWrapper : IDbCtxWrapper
{
    private readonly DbContext _context;

    public DbCtxWrapper(DbContext context) => _context = context;

    public async Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken = default) =>
        new TxWrapper(await _context.Database.BeginTransactionAsync(isolationLevel, cancellationToken));

    public IQueryable<T> Set<T>() where T : class => _context.Set<T>();

    public async Task<T?> FindAsync<T>(object[] keyValues) where T : class => await _context.FindAsync<T>(keyValues);

    public async Task AddAsync<T>(T entity) where T : class => await _context.AddAsync(entity);

    public void Remove<T>(T entity) where T : class => _context.Remove(entity);

    public Task<int> SaveChangesAsync(CancellationToken cancellationToken = default) => _context.SaveChangesAsync(cancellationToken);

    public ValueTask DisposeAsync() => _context.DisposeAsync();
}

public sealed class TxWrapper : ITxWrapper
{
    private readonly IDbContextTransaction _transaction;

    public TxWrapper(IDbContextTransaction transaction) => _transaction = transaction;

    public Task CommitAsync() => _transaction.CommitAsync();

    public Task RollbackAsync() => _transaction.RollbackAsync();

    public ValueTask DisposeAsync() => _transaction.DisposeAsync();
}
