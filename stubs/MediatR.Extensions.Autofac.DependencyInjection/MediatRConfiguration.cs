// Stand-in for the MediatR.Extensions.Autofac.DependencyInjection package (not served by any
// registry): the configuration that RegisterMediatR reads (handler assembly, open generics flag).
using System.Reflection;

namespace MediatR.Extensions.Autofac.DependencyInjection;

public sealed class MediatRConfiguration
{
    public MediatRConfiguration(Assembly handlersAssembly, bool registerOpenGenericHandlerTypes)
    {
        HandlersAssembly = handlersAssembly;
        RegisterOpenGenericHandlerTypes = registerOpenGenericHandlerTypes;
    }

    public Assembly HandlersAssembly { get; }
    public bool RegisterOpenGenericHandlerTypes { get; }
}
