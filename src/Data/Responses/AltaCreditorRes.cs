using MyApp.Creditors.StdSharedPlugin.Data.Requests;

namespace MyApp.Creditors.StdFormPlugin.Data.Responses;

/// <summary>
/// The answer to an add: the result code and message, and the new creditor's Id and keys.
/// </summary>
public record AltaCreditorRes
{
    public int ResultCode { get; init; }
    public string ResultMessage { get; init; } = string.Empty;
    public Guid Id { get; init; }
    public CreditorPkeysReq PkeysDto { get; init; } = new();
}
