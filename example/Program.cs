// The example host: it does the host program's part for the creditor form plug-in and no more.
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using MyApp.BlazorComponents.AdsToast;
using MyApp.Creditors.StdFormPlugin;
using MyApp.Creditors.StdSharedPlugin.State;
using MyApp.Example;
using MyApp.Example.Components;
using MyApp.NavigationPlugin.Abstractions;
using MyAppExt.Db.Contexts;

// Autofac builds the service provider, so the plug-in's PluginModule registrations and the
// services added below share one container.
var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
builder.Host.ConfigureContainer<ContainerBuilder>(container => container.RegisterModule<PluginModule>());

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddLocalization();
// Database contexts come from a factory over the SQLite connection string named MyApp, so each
// caller creates and disposes its own context for a unit of work.
builder.Services.AddDbContextFactory<ExtendedAppDbContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("MyApp")));
builder.Services.AddScoped<AdsToastService>();
builder.Services.AddScoped<ICreditorGridPageState, CreditorGridPageState>();
builder.Services.AddSingleton<INavigationPlugin, HtmlFragmentNavigationPlugin>();
// Every request is authenticated through this one scheme, which is also the default for challenges
// and forbidden answers.
builder.Services.AddAuthentication(SignInStandIn.SchemeName).AddScheme<AuthenticationSchemeOptions, SignInStandIn>(SignInStandIn.SchemeName, null);
builder.Services.AddAuthorization();
builder.Services.AddCascadingAuthenticationState();

var app = builder.Build();

await using (var db = await app.Services.GetRequiredService<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContextAsync())
{
    // EnsureCreatedAsync returns true only when it has just created the database, so seeding runs
    // once; if the CodiEmpresa setting is missing, GetValue returns 0 and the rows are seeded for
    // company 0.
    if (await db.Database.EnsureCreatedAsync())
        await SeedData.SeedAsync(db, builder.Configuration.GetValue<int>("CodiEmpresa"));
}

app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();
app.MapStaticAssets();
// The plug-in's assembly is added so that its routable components are found alongside the host's.
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(PluginModule).Assembly);

app.Run();
