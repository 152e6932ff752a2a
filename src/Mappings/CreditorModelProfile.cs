/*
 * Declares the AutoMapper maps used by the creditor form: a Creditor entity and its related lookup
 * entities become the form model and small projections, and the model becomes either the add or
 * the modify request.
 */
using AutoMapper;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Domain.Entities;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;

namespace MyApp.Creditors.StdFormPlugin.Mappings
{
    /// <summary>
    /// AutoMapper Entity Profile
    /// </summary>
    public class CreditorModelProfile : Profile
    {
        public CreditorModelProfile()
        {
            // Entity to Model
            CreateMap<Creditor, CreditorModel>();
            // These maps let AutoMapper convert the related entities loaded with a creditor when
            // the model holds them as the minimal projection types.
            CreateMap<Pais, PaisMinimalRes>();
            CreateMap<Moneda, MonedaMinimalRes>();
            CreateMap<FormaPago, FormaPagoMinimalRes>();
            CreateMap<ModalitatIva, ModalitatIvaMinimalRes>();
            CreateMap<Banc, BancMinimalRes>();
            CreateMap<SiiIdType, SiiIdTypeMinimalRes>();

            // Model To Request 
            CreateMap<CreditorModel, AltaCreditorReq>();
            CreateMap<CreditorModel, ModificarCreditorReq>();
        }
    }
}
