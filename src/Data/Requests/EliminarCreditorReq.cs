/*
 * MediatR request carrying a company code and creditor code, answered with a Result wrapping
 * EliminarCreditorRes; both codes are init-only.
 */
using MediatR;
using MyApp.Common.Wrapper;
using MyApp.Creditors.StdFormPlugin.Data.Responses;
using MyApp.Application.Infrastructure.Interfaces.Commands;

namespace MyApp.Creditors.StdFormPlugin.Data.Requests;
public record EliminarCreditorReq : IFeatureReq,IRequest<Result<EliminarCreditorRes>>
{
	public int CodiEmpresa { get; init; }
	public int CodiCreditor { get; init; }

}
