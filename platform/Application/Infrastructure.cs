using System.Linq.Expressions;
using MyApp.Domain.Entities;

namespace MyApp.Application.Infrastructure.Interfaces.Commands
{
    /// <summary>
    /// Marks the requests that carry a feature's command.
    /// </summary>
    public interface IFeatureReq
    {
    }
}

namespace MyApp.Application.Infrastructure.DbMessages
{
    /// <summary>
    /// Maps a handler's result code to the key of its message: the rows a save changed, 0 when
    /// nothing was found or changed, -1 for a request that failed validation, any other negative
    /// code for an error.
    /// </summary>
    public static class DbResultsMap
    {
        public static string GetDbMessageMap(int dbResult) => dbResult switch
        {
            > 0 => "Operació realitzada correctament",
            0 => "No s'ha trobat o modificat cap registre",
            -1 => "Les dades no són vàlides",
            _ => "S'ha produït un error a la base de dades"
        };
    }
}

namespace MyApp.Application.Features.CreditorFeatures.Specifications
{
    public class GetCreditorPerIdSpc
    {
        private readonly Guid _id;

        public GetCreditorPerIdSpc(Guid id)
        {
            _id = id;
        }

        public Expression<Func<Creditor, bool>> ToExpression() => creditor => creditor.Id == _id;
    }
}
