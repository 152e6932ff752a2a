using AutoMapper;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Domain.Entities;
using MyApp.Creditors.StdFormPlugin.Data.Requests;

namespace MyApp.Creditors.StdFormPlugin.Mappings
{
    /// <summary>
    /// AutoMapper Entity Profile
    /// </summary>
    public class CreditorModelProfile : Profile
    {
        /// <summary>
        /// Entity to model feeds both load handlers; model to request covers the add and update
        /// saves.
        /// </summary>
        public CreditorModelProfile()
        {
            // Entity to Model
            CreateMap<Creditor, CreditorModel>();

            // Model To Request 
            CreateMap<CreditorModel, AltaCreditorReq>();
            CreateMap<CreditorModel, ModificarCreditorReq>();
        }
    }
}
