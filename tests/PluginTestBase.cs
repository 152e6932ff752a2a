/*
 * Hosts the plug-in for tests the way a host would. Each instance makes its own SQLite file in the
 * temp folder, creates the schema and seeds it, and only then can services exist. The Autofac
 * container is built lazily on the first Get: host services are added first through Populate, then
 * PluginModule is registered on top. Send, the facade and the validators are all resolved from the
 * root provider. Troba reads the file through a separate no-tracking context.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using MediatR;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MyApp.BlazorComponents.AdsToast;
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Creditors.StdSharedPlugin.State;
using MyApp.Domain.Entities;
using MyApp.Example;
using MyAppExt.Db.Contexts;

namespace MyApp.Creditors.Tests;

/// <summary>
/// The plug-in as a host runs it: PluginModule in an Autofac container over what the host gives
/// (a new SQLite database with the example host's lookup rows, the setting CodiEmpresa, logging,
/// localization and the toast service).
/// </summary>
public abstract class PluginTestBase : IDisposable
{
    public const int CodiEmpresa = 1;

    /// <summary>
    /// The Guid keeps each test's file apart. Foreign Keys=False turns off SQLite's enforcement, so
    /// rows may hold codes with no matching lookup row.
    /// </summary>
    private readonly string _connectionString = $"Data Source={Path.Combine(Path.GetTempPath(), $"creditors-{Guid.NewGuid():N}.db")};Foreign Keys=False";
    private readonly Lazy<IServiceProvider> _services;

    protected PluginTestBase()
    {
        // The seeding context is disposed before any plug-in context opens the same file.
        using (var db = NewDbContext())
        {
            db.Database.EnsureCreated();
            // A constructor cannot await, so the seeding is waited on synchronously.
            SeedData.SeedAsync(db, CodiEmpresa).GetAwaiter().GetResult();
        }
        // Lazy means a test that never resolves a service never builds a container.
        _services = new(() =>
        {
            var builder = new ContainerBuilder();
            builder.Populate(AddHostServices(new ServiceCollection()));
            builder.RegisterModule<PluginModule>();
            return new AutofacServiceProvider(builder.Build());
        });
    }

    protected IServiceCollection AddHostServices(IServiceCollection services)
    {
        services.AddLogging();
        services.AddLocalization();
        // Uses the same connection string as NewDbContext, so the plug-in's contexts and Troba see
        // the same file.
        services.AddDbContextFactory<ExtendedAppDbContext>(options => options.UseSqlite(_connectionString));
        // The plug-in reads the company code from configuration. Here it is the string form of
        // CodiEmpresa.
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["CodiEmpresa"] = $"{CodiEmpresa}" }).Build());
        services.AddScoped<AdsToastService>();
        services.AddScoped<ICreditorGridPageState, CreditorGridPageState>();
        return services;
    }

    protected T Get<T>() where T : notnull => _services.Value.GetRequiredService<T>();

    protected Task<TRes> Send<TRes>(IRequest<TRes> request) => Get<IMediator>().Send(request);

    protected ExtendedAppDbContext NewDbContext()
        => new(new DbContextOptionsBuilder<ExtendedAppDbContext>().UseSqlite(_connectionString).Options);

    protected Creditor? Troba(int codiCreditor)
    {
        using var db = NewDbContext();
        // A new context with no tracking reads what was committed, not entities held by a context
        // still in use.
        return db.Set<Creditor>().AsNoTracking().SingleOrDefault(c => c.CodiEmpresa == CodiEmpresa && c.CodiCreditor == codiCreditor);
    }

    /// <summary>
    /// A valid add request whose codes all have their rows in the seeded tables.
    /// </summary>
    protected static AltaCreditorReq NouCreditor(int codiCreditor) => new()
    {
        CodiEmpresa = CodiEmpresa,
        CodiCreditor = codiCreditor,
        NomFiscal = $"Creditor {codiCreditor}",
        CodiPais = "ES",
        Cif = "B12345674",
        CodiClasseCreditor = ClasseTercerEnum.NifIva,
        CodiSiiIdType = "02",
        CodiTipusCreditor = 1,
        Actiu = true,
        CodiFormaPago = "TRF",
        CodiBancPrevist = 1,
        CodiModalitatIva = 1,
        CodiMonedaFactura = "EUR",
        CodiCompteComptable = "400000001",
        CodiPaisBanc = "ES",
        Iban = "ES91",
        CodiBanc = "2100",
        Sucursal = "0418",
        DigitControl = "45",
        NumCompta = "0200051332",
        BicSepa = "VALLESBBXXX"
    };

    public virtual void Dispose()
    {
        (_services.IsValueCreated ? _services.Value as IDisposable : null)?.Dispose();
        // Pooled connections keep the file open, so the pools are cleared before the delete.
        SqliteConnection.ClearAllPools();
        File.Delete(new SqliteConnectionStringBuilder(_connectionString).DataSource);
    }
}
