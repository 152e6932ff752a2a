// Stand-in for the AutoMapper.Contrib.Autofac.DependencyInjection package (not served by any
// registry): RegisterAutoMapper, registers one MapperConfiguration from the assembly's profiles
// and an IMapper that builds services through the container.
using System.Reflection;
using Autofac;

namespace AutoMapper.Contrib.Autofac.DependencyInjection;

public static class ContainerBuilderExtensions
{
    public static ContainerBuilder RegisterAutoMapper(this ContainerBuilder builder, Assembly assembly)
    {
        builder.Register(_ => new MapperConfiguration(cfg => cfg.AddMaps(assembly)))
            .AsSelf().As<IConfigurationProvider>()
            .SingleInstance();

        builder.Register(ctx =>
            {
                var scope = ctx.Resolve<IComponentContext>();
                return scope.Resolve<MapperConfiguration>().CreateMapper(scope.Resolve);
            })
            .As<IMapper>()
            .InstancePerLifetimeScope();

        return builder;
    }
}
