/*
 * Declares the steps for assembling a CreditorModel, grouped as company, accounting account,
 * fiscal identity, address, nationality, conditions, bank data and active state. Callers such as
 * CreditorModelDirector may invoke any subset of them in any order. How each step maps onto model
 * fields, and how the finished model is retrieved, is left to the implementing class.
 */
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Common.Enums;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;

#pragma warning disable IDE0130
namespace MyApp.Creditors.StdFormPlugin.Builders;
#pragma warning restore IDE0130

public interface ICreditorModelBuilder
{
    void AssignaDadesTreball(int codiEmpresa);
    void AssignaDadesComptables(CompteMinimalRes compta);
    void AssignaDadesFiscals(string nomFiscal, string raoSocial, ClasseTercerEnum classeId, string codiSiiIdType, string cif);
    void AssignaAdreces(string adreca);
    void AssignaNacionalitat(PaisMinimalRes pais, MonedaMinimalRes moneda, IdiomaMinimalRes idioma);
    void AssignaCondicions(string codiFormaPagament, int codiTarifa, int codiModalitatIva);
    void AssignaDadesBancaries(PaisMinimalRes pais);
    void AssignaEstat(bool actiu);
}
