/*
 * Drives each creditor job end to end, either as a MediatR request through Send or through
 * ICreditorFormFacade, then reads the row back with Troba to see what reached the SQLite file.
 * xUnit builds a new class instance for every test, so each test gets its own seeded database from
 * PluginTestBase. Each test still uses its own creditor codes. The ResultCode assertions show how
 * the failures are told apart: -1 for a request the validator rejects, -2 for an add over an
 * existing key, and 0 when the creditor to change or delete is not there.
 */
using System.Text.Json;
using AutoMapper;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Common.Enums;
using MyApp.Creditors.StdFormPlugin.Data.Requests;
using MyApp.Creditors.StdFormPlugin.Facades;
using MyApp.Creditors.StdSharedPlugin.Data.Requests;

namespace MyApp.Creditors.Tests.Plugin;

/// <summary>
/// The add, edit, clone and delete jobs through MediatR and the facade, over SQLite.
/// </summary>
public class CreditorRequestsTests : PluginTestBase
{
    [Fact]
    public async Task Alta_CreatesTheRowAndAnswersItsIdAndKeys()
    {
        var result = await Send(NouCreditor(10));

        var row = Troba(10)!;
        Assert.True(result.Succeeded);
        Assert.Equal(row.Id, result.Data!.Id);
        Assert.Equal(new CreditorPkeysReq { CodiEmpresa = CodiEmpresa, CodiCreditor = 10 }, result.Data.PkeysDto);
        Assert.Equal(("Creditor 10", "B12345674", "0200051332"), (row.NomFiscal, row.Cif, row.NumCompta));
    }

    [Fact]
    public async Task Alta_InvalidRequest_AnswersMinusOneAndAddsNothing()
    {
        // A blank name fails the required rule. The null from Troba(11) shows the handler stops
        // before anything is inserted.
        var result = await Send(NouCreditor(11) with { NomFiscal = " " });

        Assert.False(result.Succeeded);
        Assert.Equal(-1, result.Data!.ResultCode);
        Assert.Equal("Les dades no són vàlides", result.Message);
        Assert.Null(Troba(11));
    }

    [Fact]
    public async Task Alta_OfAnExistingKey_IsRolledBackAndAnsweredAsAFailure()
    {
        await Send(NouCreditor(12));

        // Same company and creditor code as the row added just above, with only the name changed.
        var result = await Send(NouCreditor(12) with { NomFiscal = "Un altre" });

        Assert.False(result.Succeeded);
        Assert.Equal(-2, result.Data!.ResultCode);
        // The first row keeps its original name, so the failed second add changed nothing.
        Assert.Equal("Creditor 12", Troba(12)!.NomFiscal);
    }

    [Fact]
    public async Task Modificar_LoadsTheModelWithItsObjects_SavesAChange_AndFailsForAMissingCreditor()
    {
        var id = (await Send(NouCreditor(20))).Data!.Id;

        // Loads by Id, not by the company and creditor codes. Each nested object is filled from
        // the seeded lookup row that matches the code stored on the creditor.
        var model = (await Send(new ObtenirCreditorModificarReq { Id = id })).Data!;
        Assert.Equal((id, 20), (model.Id, model.CodiCreditor));
        Assert.Equal(new PaisMinimalRes { CodiPais = "ES", NomPais = "Espanya" }, model.Pais);
        Assert.Equal(model.Pais, model.PaisBanc);
        Assert.Equal("Euro", model.MonedaFactura!.NomMoneda);
        Assert.Equal("Transferència", model.FormaPago!.NomFormaPago);
        Assert.Equal("Règim general", model.ModalitatIva!.Descripcio);
        Assert.Equal("VALLESBBXXX", model.Banc!.BicSepa);
        Assert.Equal("Compte principal", model.BancPrevist!.NomBanc);
        Assert.Equal("NIF-IVA", model.SiiIdType!.NomSiiIdType);
        Assert.Equal(ClasseTercerEnum.NifIva, model.ClasseCreditor!.Type);

        // Maps the loaded model back to a change request, so every column not overridden here is
        // sent with its stored value.
        var change = Get<IMapper>().Map<ModificarCreditorReq>(model) with { NomFiscal = "Nou nom", DiaFixe1 = 15 };
        var result = await Send(change);
        Assert.True(result.Succeeded);
        Assert.Equal(("Nou nom", 15), (Troba(20)!.NomFiscal, Troba(20)!.DiaFixe1));

        // An unknown code answers 0. The null from Troba(99) shows a change never inserts a new
        // row.
        var missing = await Send(change with { CodiCreditor = 99 });
        Assert.False(missing.Succeeded);
        Assert.Equal(0, missing.Data!.ResultCode);
        Assert.Null(Troba(99));
    }

    [Fact]
    public async Task ACreditorWithPlaceholderAndEmptyCodes_SavesLoads_AndKeepsEveryColumnWhenSavedUnchanged()
    {
        var facade = Get<ICreditorFormFacade>();
        // These codes have no seeded lookup rows, and CodiIdioma is empty. The test checks that
        // such values survive a load and an unchanged save.
        var id = (await Send(NouCreditor(21) with
        {
            Iban = "ES00", CodiBanc = "0000", Sucursal = "0000", DigitControl = "00", NumCompta = "0000000000",
            CodiPaisBanc = "XX", CodiSiiIdType = "05", CodiIdioma = "", CodiFormaPago = "CMP", CodiBancPrevist = 7, CodiTipusCreditor = 9
        })).Data!.Id;
        // The entity serialized to JSON serves as a snapshot of every column, so any column the
        // save rewrites shows up as a difference.
        var before = JsonSerializer.Serialize(Troba(21));

        var model = await facade.InitModificarModelAsync(id);
        // The lookup objects come back null when their codes match no row, while the raw codes are
        // kept on the model.
        Assert.Null(model.Banc);
        Assert.Null(model.PaisBanc);
        Assert.Null(model.TipusCreditor);
        Assert.Equal(("0000", "XX"), (model.CodiBanc, model.CodiPaisBanc));
        Assert.Equal("400000001", model.CompteComptable!.CodiCompte);

        var result = await facade.ModificarAsync(model);
        Assert.Equal(0, result.Data!.ResultCode);
        // The same JSON after saving proves the null lookup objects did not blank out their codes.
        Assert.Equal(before, JsonSerializer.Serialize(Troba(21)));
    }

    [Fact]
    public async Task Clonar_TheCopyHasNoIdNorCode_AndSavingItMakesASecondCreditor()
    {
        var facade = Get<ICreditorFormFacade>();
        var id = (await Send(NouCreditor(30))).Data!.Id;

        // The clone clears Id and CodiCreditor but keeps the data and the loaded lookup objects,
        // such as TipusCreditor.
        var copy = await facade.InitClonarModelAsync(id);
        Assert.Equal((Guid.Empty, 0, "Creditor 30"), (copy.Id, copy.CodiCreditor, copy.NomFiscal));
        Assert.Equal(1, copy.TipusCreditor!.CodiTipusCreditor);

        // Gives the copy a free key before adding it as a new creditor.
        copy.CodiCreditor = 31;
        var result = await facade.AltaAsync(copy);

        Assert.True(result.Succeeded);
        Assert.Equal(("Creditor 30", result.Data!.Id), (Troba(31)!.NomFiscal, Troba(31)!.Id));
        // The add creates a new Guid, and the source row keeps its own Id.
        Assert.NotEqual(id, Troba(31)!.Id);
        Assert.Equal(id, Troba(30)!.Id);
    }

    [Fact]
    public async Task Eliminar_RemovesTheRow_AndFailsForAMissingOne()
    {
        await Send(NouCreditor(40));
        var request = new EliminarCreditorReq { CodiEmpresa = CodiEmpresa, CodiCreditor = 40 };

        var result = await Send(request);
        Assert.True(result.Succeeded);
        Assert.Null(Troba(40));

        // The second delete of the same key answers 0, the same code as a change to a missing
        // creditor.
        var again = await Send(request);
        Assert.False(again.Succeeded);
        Assert.Equal(0, again.Data!.ResultCode);
    }
}
