using System.Reflection;
using Autofac;
using MyApp.Common.Wrapper;

namespace MyApp.Facade.UI.Abstractions.Infrastructure
{
    /// <summary>
    /// Adds the record that a form's model holds.
    /// </summary>
    public interface IAltaFormFacade<TRes, TModel>
    {
        Task<Result<TRes>> AltaAsync(TModel model);
    }

    /// <summary>
    /// Saves the changes of a form's model to its record.
    /// </summary>
    public interface IModificarFormFacade<TRes, TModel>
    {
        Task<Result<TRes>> ModificarAsync(TModel model);
    }

    /// <summary>
    /// Deletes the record of a form's model.
    /// </summary>
    public interface IEliminarFormFacade<TRes, TModel>
    {
        Task<Result<TRes>> EliminarAsync(TModel model);
    }
}

namespace MyApp.Facade.UI.Infrastructure.DependencyInjection
{
    public static class FacadeRegistration
    {
        /// <summary>
        /// Registers each class of the implementations whose name ends in "Facade" under the
        /// interfaces it implements from the contracts.
        /// </summary>
        public static ContainerBuilder AddFacade(this ContainerBuilder builder, Assembly contracts, Assembly implementations)
        {
            builder.RegisterAssemblyTypes(implementations)
                .Where(type => type.Name.EndsWith("Facade"))
                .As(type => type.GetInterfaces().Where(contract => contract.Assembly == contracts))
                .InstancePerLifetimeScope();
            return builder;
        }
    }
}
