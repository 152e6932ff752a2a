/*
 * Result code and message of a delete.
 */
namespace MyApp.Creditors.StdFormPlugin.Data.Responses;

public record EliminarCreditorRes
{
    public int ResultCode { get; init; }
    public string ResultMessage { get; init; } = string.Empty;
}
