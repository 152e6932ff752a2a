using MediatR;
using MyApp.Common.Wrapper;
using MyApp.Creditors.StdFormPlugin.Data.Models;

namespace MyApp.Creditors.StdFormPlugin.Data.Requests;

/// <summary>
/// Loads the creditor with this Id as the starting point of a new one.
/// </summary>
public record ObtenirCreditorClonarReq : IRequest<Result<CreditorModel>>
{
    public Guid Id { get; init; }
}
