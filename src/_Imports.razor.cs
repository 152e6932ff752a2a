/*
 * Empty ComponentBase subclass, with warnings disabled for the rest of the file.
 */
namespace MyApp.Creditors.StdFormPlugin;
#pragma warning disable

public class _Imports : Microsoft.AspNetCore.Components.ComponentBase
{
}
