namespace MyApp.Common.Wrapper;

/// <summary>
/// The answer of a request: whether it succeeded, its data and the message to show.
/// </summary>
public class Result<T>
{
    public bool Succeeded { get; init; }
    public T? Data { get; init; }
    public string Message { get; init; } = string.Empty;

    public static Result<T> Success(T? data, string message) => new() { Succeeded = true, Data = data, Message = message };

    public static Result<T> Fail(T? data, string message) => new() { Succeeded = false, Data = data, Message = message };
}
