/*
 * Checks the validators and the model builder directly, without MediatR or the database. Each
 * theory case applies one change to ModelValid. It compares the joined messages from the
 * CreditorModel validator with those from the add and change request validators, which validate
 * the same model after it is mapped. The cases show where the validators disagree: only the model
 * validator reports the Iban92 control digits, and the missing bank gets a different message from
 * each side. The builder test follows the director and builder through one build and then a second
 * GetModel.
 */
using AutoMapper;
using FluentValidation;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin.Builders;
using MyApp.Creditors.StdFormPlugin.Data.Models;
using MyApp.Creditors.StdFormPlugin.Data.Requests;

namespace MyApp.Creditors.Tests.Plugin;

/// <summary>
/// The rules the jobs rest on: the validators' branches and the builder's steps.
/// </summary>
public class CreditorRulesTests : PluginTestBase
{
    /// <summary>
    /// One shared instance is used as both Pais and PaisBanc, and the builder test compares against
    /// it by value.
    /// </summary>
    private static readonly PaisMinimalRes Espanya = new() { CodiPais = "ES", NomPais = "Espanya" };

    /// <summary>
    /// A model that every validator accepts: Spanish, paid by transfer to the first company bank.
    /// </summary>
    private static CreditorModel ModelValid() => new()
    {
        CodiEmpresa = CodiEmpresa,
        CodiCreditor = 1,
        NomFiscal = "Creditor",
        Cif = "B12345674",
        Pais = Espanya,
        PaisBanc = Espanya,
        FormaPago = new FormaPagoMinimalRes { CodiFormaPago = "TRF", TipusEfecteCobrament = TipusEfecteCobramentEnum.CobramentAmpare },
        BancPrevist = new BancEmpreMinimalRes { CodiEmpresa = CodiEmpresa, CodiBancEmpresa = 1 },
        ModalitatIva = new ModalitatIvaMinimalRes { CodiModalitatIva = 1 },
        MonedaFactura = new MonedaMinimalRes { CodiMoneda = "EUR" },
        CodiIbanNormalitzat = "ES91 2100 0418 4502 0005 1332"
    };

    /// <summary>
    /// Differs from ModelValid's IBAN only in the two digits after the country code, and the model
    /// validator rejects it.
    /// </summary>
    private const string Iban92 = "ES92 2100 0418 4502 0005 1332";
    /// <summary>
    /// Differs from the valid CIF only in the last character, which makes it fail the CIF/NIF
    /// check.
    /// </summary>
    private const string CifIncorrecte = "B12345675";

    /// <summary>
    /// A change to the valid model, the model validator's message and the request validators'.
    /// </summary>
    public static TheoryData<Action<CreditorModel>, string?, string?> Casos => new()
    {
        { _ => { }, null, null },
        { m => m.NomFiscal = " ", "Nom fiscal és un camp obligatori!", "Nom fiscal és un camp obligatori!" },
        { m => m.NomFiscal = new string('x', 41), "Nom fiscal ha de tenir màxim 40 caràcters", "Nom fiscal ha de tenir màxim 40 caràcters" },
        { m => m.Cif = "B1234567", "CIF ha de tenir màxim 9 caràcters", "CIF ha de tenir màxim 9 caràcters" },
        { m => m.Cif = CifIncorrecte, "CIF/NIF invàlid", "CIF/NIF invàlid" },
        { m => m.Cif = null, null, null },
        { m => { m.Cif = CifIncorrecte; m.Pais = new PaisMinimalRes { CodiPais = "FR" }; }, null, null },
        { m => m.CodiIbanNormalitzat = Iban92, "Dígit control IBAN SEPA invalid.", null },
        { m => { m.CodiIbanNormalitzat = Iban92; m.FormaPago = new FormaPagoMinimalRes { CodiFormaPago = "CMP", TipusEfecteCobrament = TipusEfecteCobramentEnum.NoCobramentAmpare }; }, null, null },
        { m => { m.CodiIbanNormalitzat = Iban92; m.PaisBanc = new PaisMinimalRes { CodiPais = "FR" }; }, null, null },
        { m => { m.BancPrevist = null; m.CodiBancPrevist = 0; }, "Banc Empresa és un camp obligatori!", "Banc previst és un camp obligatori!" },
        { m => { m.BancPrevist = null; m.CodiBancPrevist = 0; m.FormaPago = new FormaPagoMinimalRes { CodiFormaPago = "CMP" }; }, null, null },
        { m => { m.Pais = null; m.CodiPais = ""; m.ModalitatIva = null; m.CodiModalitatIva = 0; },
            "País és un camp obligatori!|Modalitat Iva és un camp obligatori!", "País és un camp obligatori!|Modalitat Iva és un camp obligatori!" },
    };

    /// <summary>
    /// Each case gives a change, the expected model message and the expected request message, with
    /// null meaning valid. A null CIF passes. A foreign Pais skips the CIF check. A CMP payment or
    /// a French bank country skips the IBAN check. A CMP payment also allows no bank.
    /// </summary>
    [Theory]
    [MemberData(nameof(Casos))]
    public void TheModelAndItsAddAndChangeRequests_FollowTheirValidatorsRules(Action<CreditorModel> canvi, string? errorModel, string? errorRequest)
    {
        var model = ModelValid();
        // The change runs before mapping, so all three validators see the same altered data.
        canvi(model);
        var mapper = Get<IMapper>();
        // Joins messages with "|" in the order the validator reports them. For example, the last
        // case gives "País és un camp obligatori!|Modalitat Iva és un camp obligatori!".
        static string? Errors(FluentValidation.Results.ValidationResult result)
            => result.IsValid ? null : string.Join("|", result.Errors.Select(e => e.ErrorMessage));

        Assert.Equal(errorModel, Errors(Get<IValidator<CreditorModel>>().Validate(model)));
        // The add and change requests share one expected message, so any difference between their
        // validators would fail one of these two lines.
        Assert.Equal(errorRequest, Errors(Get<IValidator<AltaCreditorReq>>().Validate(mapper.Map<AltaCreditorReq>(model))));
        Assert.Equal(errorRequest, Errors(Get<IValidator<ModificarCreditorReq>>().Validate(mapper.Map<ModificarCreditorReq>(model))));
    }

    [Fact]
    public void EliminarRequest_NeedsTheCompanyAndTheCreditor()
    {
        // A default request leaves both key codes at zero. The two messages come back in this
        // order, company first.
        var result = Get<IValidator<EliminarCreditorReq>>().Validate(new EliminarCreditorReq());

        Assert.Equal(["Empresa és un camp obligatori!", "Creditor és un camp obligatori!"], result.Errors.Select(e => e.ErrorMessage));
    }

    [Fact]
    public void Builder_FillsTheBankPlaceholdersAndTheBankCountry_AndGetModelHandsOutACleanNewModelAndStartsAnother()
    {
        var builder = new CreditorModelBuilder();
        // The director only runs builder steps. The test calls the builder's own steps around
        // BuildMinimal, and they all act on the same model in progress.
        var director = new CreditorModelDirector { Builder = builder };
        builder.AssignaDadesTreball(CodiEmpresa);
        // Passing true sets Actiu, and the account's code is copied into CodiCompteComptable.
        director.BuildMinimal(new CompteMinimalRes { CodiCompte = "400000001" }, true);
        builder.AssignaNacionalitat(Espanya, new MonedaMinimalRes { CodiMoneda = "EUR" }, new IdiomaMinimalRes { CodiIdioma = "CAT" });
        // Sets PaisBanc and CodiPaisBanc from the country and fills the IBAN parts with the zero
        // placeholders asserted below.
        builder.AssignaDadesBancaries(Espanya);

        var model = builder.GetModel();

        Assert.Equal((CodiEmpresa, true, "400000001"), (model.CodiEmpresa, model.Actiu, model.CodiCompteComptable));
        Assert.Equal((Espanya, "ES", "EUR", "CAT"), (model.PaisBanc, model.CodiPaisBanc, model.CodiMonedaFactura, model.CodiIdioma));
        Assert.Equal("ES00" + "0000" + "0000" + "00" + "0000000000", model.CodiIbanNormalitzat);
        // A built model starts as new and not dirty, and any property change afterwards marks it
        // dirty.
        Assert.True(model.IsNew);
        Assert.False(model.IsDirty);
        model.NomFiscal = "Canviat";
        Assert.True(model.IsDirty);

        // GetModel starts over, so the next model has defaults and every step must run again
        // before it is used.
        var next = builder.GetModel();
        Assert.NotSame(model, next);
        Assert.Equal((0, false, null), (next.CodiEmpresa, next.Actiu, next.PaisBanc));
    }
}
