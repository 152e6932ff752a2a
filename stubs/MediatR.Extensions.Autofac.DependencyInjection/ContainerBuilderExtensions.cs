// Stand-in for the MediatR.Extensions.Autofac.DependencyInjection package (not served by any
// registry): RegisterMediatR, registers MediatR's Mediator and the assembly's handlers in Autofac.
using Autofac;
using Autofac.Extensions.DependencyInjection;

namespace MediatR.Extensions.Autofac.DependencyInjection;

public static class ContainerBuilderExtensions
{
    /// <summary>
    /// Only these are scanned; the package also registers pipeline behaviours and pre- and
    /// post-processors found in the assembly.
    /// </summary>
    private static readonly Type[] HandlerInterfaces =
        { typeof(IRequestHandler<,>), typeof(IRequestHandler<>), typeof(INotificationHandler<>) };

    public static ContainerBuilder RegisterMediatR(this ContainerBuilder builder, MediatRConfiguration configuration)
    {
        builder.Register(ctx => new Mediator(new AutofacServiceProvider(ctx.Resolve<ILifetimeScope>())))
            .As<IMediator>().As<ISender>().As<IPublisher>()
            .InstancePerLifetimeScope();

        foreach (var type in configuration.HandlersAssembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
        {
            var services = type.GetInterfaces()
                .Where(i => i.IsGenericType && HandlerInterfaces.Contains(i.GetGenericTypeDefinition()))
                .ToArray();
            if (services.Length == 0)
                continue;

            if (!type.IsGenericTypeDefinition)
                builder.RegisterType(type).As(services).InstancePerDependency();
            else if (configuration.RegisterOpenGenericHandlerTypes)
                builder.RegisterGeneric(type)
                    .As(services.Select(i => i.GetGenericTypeDefinition()).Distinct().ToArray())
                    .InstancePerDependency();
        }

        return builder;
    }
}
