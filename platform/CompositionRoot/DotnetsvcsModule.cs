using System.Reflection;
using Autofac;
using Dotnetsvcs.DbCtx;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace MyApp.CompositionRoot.DependencyInjection;

/// <summary>
/// Registers the database wrapper factory over the TDbContext that the host configures (through
/// AddDbContextFactory).
/// </summary>
public class DotnetsvcsModule<TDbContext> : Autofac.Module where TDbContext : DbContext
{
    /// <summary>
    /// The assemblies name where a host's web api controllers and context configuration live; a
    /// plug-in brings neither, so the factory is all there is to register.
    /// </summary>
    public DotnetsvcsModule(Assembly controllersAssembly, Assembly contextAssembly)
    {
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<DbCtxWrapperFactory<TDbContext>>()
            .As<IDbCtxWrapperFactory>()
            .SingleInstance();
    }
}
