/*
 * Registers the creditor form plugin's services in an Autofac container. It registers
 * FluentValidation validators for CreditorModel and three request types, plus the form controller,
 * by hand. It then adds the facade, AutoMapper, a services module bound to ExtendedAppDbContext,
 * and MediatR, each pointed at this assembly.
 */
using MyApp.Creditors.StdFormPlugin.Controllers;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Creditors.StdFormPlugin.Validators;
using MyApp.Facade.UI.Infrastructure.DependencyInjection;
using MyApp.CompositionRoot.DependencyInjection;
using MediatR.Extensions.Autofac.DependencyInjection;
using MediatR.Extensions.Autofac.DependencyInjection.Builder;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MyAppExt.Db.Contexts;
using Autofac;
using Microsoft.Extensions.Logging;

namespace MyApp.Creditors.StdFormPlugin;

public sealed class PluginModule : Autofac.Module
{
  protected override void Load(ContainerBuilder builder)
  {
    // Per-dependency lifetime gives every resolve of IValidator<T> a fresh validator, so no
    // validator state is shared between requests.
    builder.RegisterType<CreditorModelValidator>()
        .As<FluentValidation.IValidator<CreditorModel>>()
        .InstancePerDependency();
    builder.RegisterType<AltaCreditorReqValidator>()
        .As<FluentValidation.IValidator<AltaCreditorReq>>()
        .InstancePerDependency();
    builder.RegisterType<ModificarCreditorReqValidator>()
        .As<FluentValidation.IValidator<ModificarCreditorReq>>()
        .InstancePerDependency();
    builder.RegisterType<EliminarCreditorReqValidator>()
        .As<FluentValidation.IValidator<EliminarCreditorReq>>()
        .InstancePerDependency();
    // The controller is also created anew per resolve, so it should not be relied on to keep state
    // between uses.
    builder.RegisterType<CreditorFormController>()
        .As<ICreditorFormController>()
        .InstancePerDependency();

    // 1. MyFacade.UI.Abstractions and MyFacade.UI Contracts and Implementations
    builder.AddFacade(ThisAssembly, ThisAssembly);

    // 2. Setup AutoMapper profiles
    builder.RegisterAutoMapper(ThisAssembly);

    // 3. DotnetsvcsModule web api controllers + DbContext
    builder.RegisterModule(new DotnetsvcsModule<ExtendedAppDbContext>(ThisAssembly, ThisAssembly));

    // 4. MediatR
    MediatRConfiguration configuration = MediatRConfigurationBuilder
        .Create(ThisAssembly)
        .WithAllOpenGenericHandlerTypesRegistered()
        .Build();
    // The configuration built above also registers open generic handler types found in this
    // assembly.
    builder.RegisterMediatR(configuration);
  }
}
