// Stand-in for the MediatR.Extensions.Autofac.DependencyInjection package (not served by any
// registry): the fluent builder of MediatRConfiguration.
using System.Reflection;

namespace MediatR.Extensions.Autofac.DependencyInjection.Builder;

/// <summary>
/// Unlike the package's builder, no mediator type, scope or behaviour options exist here.
/// </summary>
public sealed class MediatRConfigurationBuilder
{
    private readonly Assembly _handlersAssembly;
    private bool _registerOpenGenericHandlerTypes;

    private MediatRConfigurationBuilder(Assembly handlersAssembly) => _handlersAssembly = handlersAssembly;

    public static MediatRConfigurationBuilder Create(Assembly handlersAssembly) => new(handlersAssembly);

    public MediatRConfigurationBuilder WithAllOpenGenericHandlerTypesRegistered()
    {
        _registerOpenGenericHandlerTypes = true;
        return this;
    }

    public MediatRConfiguration Build() => new(_handlersAssembly, _registerOpenGenericHandlerTypes);
}
