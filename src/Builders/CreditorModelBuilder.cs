/*
 * Builds a CreditorModel step by step. Each Assigna method writes one group of fields onto a
 * single private model. GetModel hands that model out marked as new and clean, then replaces it
 * with a fresh instance so that the next build starts empty. Calls made between two GetModel calls
 * all add to the same instance, and any field that is never assigned keeps its CreditorModel
 * default.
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

public class CreditorModelBuilder : ICreditorModelBuilder
{
    /// <summary>
    /// The model being built. Every Assigna call changes this same instance until GetModel detaches
    /// it.
    /// </summary>
    private CreditorModel _model = new();

    public CreditorModelBuilder()
    {
        Reset();
    }

    #region master
    public void AssignaDadesTreball(int codiEmpresa)
    {
        _model.CodiEmpresa = codiEmpresa;
    }
    #endregion

    #region dades comptables
    public void AssignaDadesComptables(CompteMinimalRes compta)
    {
        _model.CompteComptable = compta;
    }
    #endregion

    #region dades fiscals
    public void AssignaDadesFiscals(string nomFiscal, string raoSocial, ClasseTercerEnum classeId, string codiSiiIdType, string cif)
    {
        _model.NomFiscal = nomFiscal;
        _model.RaoSocial = raoSocial;
        _model.CodiClasseCreditor = classeId;
        _model.CodiSiiIdType = codiSiiIdType;
        _model.Cif = cif;
    }
    #endregion

    #region dades Adreces
    public void AssignaAdreces(string adreca)
    {
        _model.CodiAdreca = adreca;
    }
    #endregion

    #region dades Nacionalitat
    /// <summary>
    /// The one country fills both the creditor country and the bank country, so the two start out
    /// equal.
    /// </summary>
    public void AssignaNacionalitat(PaisMinimalRes pais, MonedaMinimalRes moneda, IdiomaMinimalRes idioma)
    {
        _model.Pais = pais;
        _model.PaisBanc = pais;
        _model.MonedaFactura = moneda;
        _model.Idioma = idioma;
    }
    #endregion

    #region dades condicions
    public void AssignaCondicions(string codiFormaPagament, int codiTarifa, int codiModalitatIva)
    {
        _model.CodiFormaPago = codiFormaPagament;
        _model.CodiModalitatIva = codiModalitatIva;
    }
    #endregion

    #region dades bancaries
    /// <summary>
    /// Only the country code is taken from pais. With CodiPais "ES", Iban becomes "ES00", and the
    /// bank, branch, check digit and account fields get zero-filled strings of 4, 4, 2 and 10
    /// characters. A null pais throws here.
    /// </summary>
    public void AssignaDadesBancaries(PaisMinimalRes pais)
    {
        _model.Iban = pais.CodiPais + "00";
        _model.CodiBanc = "0000";
        _model.Sucursal = "0000";
        _model.DigitControl = "00";
        _model.NumCompta = "0000000000";
    }
    #endregion

    #region estat
    public void AssignaEstat(bool actiu)
    {
        _model.Actiu = actiu;
    }
    #endregion

    #region override builder
    public void Reset()
    {
        _model = new CreditorModel();
    }

    /// <summary>
    /// The model is marked new and clean before it is returned. Reset then swaps in a fresh
    /// instance, so later Assigna calls on this builder no longer reach the returned object.
    /// </summary>
    public CreditorModel GetModel()
    {
        var model = _model;
        model.SetIsNew();
        model.SetIsClean();
        Reset();
        return model;
    }
    #endregion
}
