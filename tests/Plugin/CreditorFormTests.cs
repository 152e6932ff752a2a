/*
 * Renders CreditorFormView in a bUnit context whose services are the base class's host services
 * plus the registrations of the plugin's Autofac module. The tests drive the form only through its
 * rendered markup: they change inputs, pick combobox items, submit the form and click toolbar or
 * popup buttons. Obre navigates before it renders, so the page already sees its URI, such as the
 * ?clone=true query, on first render. Outcomes are checked in the markup and in the stored rows
 * read back through Troba, while Send creates the creditors that the edit, clone, delete and close
 * tests open.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Creditors.StdFormPlugin;
using MyApp.Creditors.StdFormPlugin.Pages;

namespace MyApp.Creditors.Tests.Plugin;

/// <summary>
/// The form's page rendered with the real controller, facade and handlers.
/// </summary>
public class CreditorFormTests : PluginTestBase
{
    private readonly BunitContext _ctx = new();

    /// <summary>
    /// Host services go in first; the Autofac factory then puts PluginModule's registrations into
    /// the same provider that bUnit resolves the page's services from.
    /// </summary>
    public CreditorFormTests()
    {
        AddHostServices(_ctx.Services);
        _ctx.Services.UseServiceProviderFactory(new AutofacServiceProviderFactory(), builder => builder.RegisterModule<PluginModule>());
    }

    private NavigationManager Navigation => _ctx.Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// Navigates before rendering so the page starts at uri. id defaults to Guid.Empty, which is
    /// what the new-creditor tests leave it as.
    /// </summary>
    private IRenderedComponent<CreditorFormView> Obre(string uri, Guid id = default)
    {
        Navigation.NavigateTo(uri);
        return _ctx.Render<CreditorFormView>(parameters => parameters.Add(view => view.Id, id));
    }

    /// <summary>
    /// Opens the combobox named combo, then clicks the first item whose text starts with text.
    /// Callers pass "1 " with a trailing space so that an item starting "10" is not the one picked.
    /// </summary>
    private static void Tria(IRenderedComponent<CreditorFormView> cut, string combo, string text)
    {
        cut.Find($"[name={combo}] .ads-combobox-toggle").Click();
        cut.FindAll($"[name={combo}] .ads-combobox-item").First(item => item.TextContent.StartsWith(text)).Click();
    }

    /// <summary>
    /// Reads the value attribute written by the last render. bUnit's Find throws if the selector
    /// matches nothing.
    /// </summary>
    private static string? Valor(IRenderedComponent<CreditorFormView> cut, string selector) => cut.Find(selector).GetAttribute("value");

    [Fact]
    public void Alta_ANewCreditorFilledInSaves_AndTheFormGoesOnAsItsEdit()
    {
        var cut = Obre("creditor_form/");
        Assert.Equal("Alta creditor", cut.Find(".toolbar-title").TextContent);
        // A creditor that has not been saved cannot be deleted.
        Assert.True(cut.Find("button[name=Eliminar]").HasAttribute("disabled"));

        cut.Find("input[name=codi_spinedit]").Change("50");
        cut.Find("input[name=nomfiscal_textbox]").Change("Nou creditor");
        Tria(cut, "pais_combobox", "ES");
        // Choosing the country also fills the bank country, which is asserted before the NIF is
        // typed.
        Assert.Equal("ES Espanya", Valor(cut, "[name=paisbanc_combobox] .ads-combobox-text"));
        cut.Find("input[name=nif_maskedinput]").Change("B12345674");
        Tria(cut, "formapago_combobox", "TRF");
        Tria(cut, "bancempresa_combobox", "1 ");
        Tria(cut, "modiva_combobox", "1 ");
        Tria(cut, "moneda_combobox", "EUR");
        Tria(cut, "banc_combobox", "2100");
        // Choosing a bank fills in its code and BIC.
        Assert.Equal(("2100", "VALLESBBXXX"), (Valor(cut, "input[name=codibanc_maskedinput]"), Valor(cut, "input[name=bicsepa_textbox]")));
        cut.Find("input[name=codiibannormalitzat_maskedinput]").Change("ES91 2100 0418 4502 0005 1332");
        cut.Find("form").Submit();

        // Saving completes asynchronously, so the title is polled until the form has switched to
        // edit mode.
        cut.WaitForAssertion(() => Assert.Equal("Modificar creditor", cut.Find(".toolbar-title").TextContent));
        var row = Troba(50)!;
        Assert.Equal(("Nou creditor", "ES", "ES", "TRF", 1, "EUR"), (row.NomFiscal, row.CodiPais, row.CodiPaisBanc, row.CodiFormaPago, row.CodiBancPrevist, row.CodiMonedaFactura));
        // The stored IBAN is split as ES91 | 2100 | 0418 | 45 | 0200051332 from the spaced text
        // typed above.
        Assert.Equal(("ES91", "2100", "0418", "45", "0200051332"), (row.Iban, row.CodiBanc, row.Sucursal, row.DigitControl, row.NumCompta));
        Assert.Contains("Operació realitzada correctament", cut.Find(".ads-toast-success").TextContent);
        // Once saved, the code can no longer be edited.
        Assert.True(cut.Find("input[name=codi_spinedit]").HasAttribute("readonly"));
    }

    [Fact]
    public async Task Clonar_OpensACopyWithNoCode_AndSavingItMakesASecondCreditor()
    {
        // Creditor 60 is stored before the page opens, so the clone has a real source to copy.
        var id = (await Send(NouCreditor(60))).Data!.Id;

        var cut = Obre($"creditor_form/{id}?clone=true", id);
        Assert.Equal("Clonar creditor", cut.Find(".toolbar-title").TextContent);
        // The copy starts with code 0 and the source's name.
        Assert.Equal(("0", "Creditor 60"), (Valor(cut, "input[name=codi_spinedit]"), Valor(cut, "input[name=nomfiscal_textbox]")));
        cut.Find("input[name=codi_spinedit]").Change("61");
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Equal("Creditor 60", Troba(61)?.NomFiscal));
        // Saving the clone leaves the original in place.
        Assert.NotNull(Troba(60));
    }

    [Fact]
    public async Task Eliminar_AsksInItsPopup_NoKeepsTheCreditor_SiDeletesItAndLeaves()
    {
        var id = (await Send(NouCreditor(70))).Data!.Id;
        var cut = Obre($"creditor_form/{id}", id);

        cut.Find("button[name=Eliminar]").Click();
        // The secondary button answers no: the popup closes and the row stays.
        cut.Find(".ads-delete-message-popup .ads-popup-secondary").Click();
        Assert.Empty(cut.FindAll(".ads-delete-message-popup"));
        Assert.NotNull(Troba(70));

        cut.Find("button[name=Eliminar]").Click();
        cut.Find(".ads-delete-message-popup .ads-popup-primary").Click();
        cut.WaitForAssertion(() => Assert.Null(Troba(70)));
        // After the primary button deletes the creditor, the page returns to the base URI.
        Assert.Equal(Navigation.BaseUri, Navigation.Uri);
    }

    [Fact]
    public async Task Tancar_LeavesAtOnceWithoutChanges_AndAsksFirstWithThem()
    {
        var id = (await Send(NouCreditor(80))).Data!.Id;
        var uri = $"creditor_form/{id}";
        var cut = Obre(uri, id);

        cut.Find("button[name=Tancar]").Click();
        // With nothing changed, Tancar leaves at once without asking.
        Assert.Equal(Navigation.BaseUri, Navigation.Uri);

        // Only the NavigationManager's URI is reset here; the same rendered component keeps
        // handling the later clicks.
        Navigation.NavigateTo(uri);
        cut.Find("input[name=nomfiscal_textbox]").Change("Canviat");
        cut.Find("button[name=Tancar]").Click();
        cut.Find(".ads-message-popup .ads-popup-secondary").Click();
        Assert.Empty(cut.FindAll(".ads-message-popup"));
        // Declining in the popup keeps the page at its URI.
        Assert.EndsWith(uri, Navigation.Uri);

        cut.Find("button[name=Tancar]").Click();
        cut.Find(".ads-message-popup .ads-popup-primary").Click();
        Assert.Equal(Navigation.BaseUri, Navigation.Uri);
        // Confirming leaves the page, and the stored name is still the original, so closing does
        // not save the edit.
        Assert.Equal("Creditor 80", Troba(80)!.NomFiscal);
    }

    [Fact]
    public void AnInvalidSubmit_OpensTheErrorsFlyout_AndSavesNothing()
    {
        var cut = Obre("creditor_form/");
        cut.Find("input[name=codi_spinedit]").Change("90");
        cut.Find("input[name=nomfiscal_textbox]").Change("Creditor invàlid");
        Tria(cut, "pais_combobox", "ES");
        // This is a NIF that AdsUtilsTests also expects to be rejected.
        cut.Find("input[name=nif_maskedinput]").Change("B12345675");

        cut.Find("form").Submit();

        Assert.Contains("CIF/NIF invàlid", cut.Find(".validation-flyout").TextContent);
        // The failed validation leaves nothing stored for code 90.
        Assert.Null(Troba(90));
        // The Errors button toggles the flyout closed and then open again.
        cut.Find("button[name=Errors]").Click();
        Assert.Empty(cut.FindAll(".validation-flyout"));
        cut.Find("button[name=Errors]").Click();
        Assert.NotEmpty(cut.FindAll(".validation-flyout"));

        // This button hides and then shows the groups, and the payment-method combobox goes with
        // them.
        cut.Find("button[name='Activar/Desactivar Groups']").Click();
        Assert.Empty(cut.FindAll("[name=formapago_combobox]"));
        cut.Find("button[name='Activar/Desactivar Groups']").Click();
        Assert.NotEmpty(cut.FindAll("[name=formapago_combobox]"));
    }

    /// <summary>
    /// The bUnit context is disposed before the base class's cleanup runs.
    /// </summary>
    public override void Dispose()
    {
        _ctx.Dispose();
        base.Dispose();
    }
}
