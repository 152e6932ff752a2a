using MediatR;
using MyApp.Common.Wrapper;
using MyApp.Creditors.StdFormPlugin.Data.Models;

namespace MyApp.Creditors.StdFormPlugin.Data.Requests;

/// <summary>
/// Loads the creditor with this Id for editing.
/// </summary>
public record ObtenirCreditorModificarReq : IRequest<Result<CreditorModel>>
{
    public Guid Id { get; init; }
}
