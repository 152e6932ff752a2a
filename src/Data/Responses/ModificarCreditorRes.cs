/*
 * Result code and message of a change.
 */
namespace MyApp.Creditors.StdFormPlugin.Data.Responses;

public record ModificarCreditorRes
{
    public int ResultCode { get; init; }
    public string ResultMessage { get; init; } = string.Empty;
}
