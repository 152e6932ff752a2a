/*
 * Checks AdsUtils' CIF/NIF and IBAN check validators against fixed xUnit theory data, one case per
 * string.
 */
using MyApp.Common;

namespace MyApp.Creditors.Tests.Common;

public class AdsUtilsTests
{
    /// <summary>
    /// Lower-case letters are accepted, as the second case shows.
    /// </summary>
    [Theory]
    [InlineData("12345678Z")]
    [InlineData("x1234567l")]
    [InlineData("B12345674")]
    [InlineData("P1234567D")]
    [InlineData("K1234567L")]
    public void ValidaCifONif_ValidIds_ReturnsTrue(string id) => Assert.True(AdsUtils.ValidaCifONif(id));

    /// <summary>
    /// The third case is one digit shorter than the first valid one.
    /// </summary>
    [Theory]
    [InlineData("12345678A")]
    [InlineData("B12345675")]
    [InlineData("1234567Z")]
    [InlineData("M12345674")]
    public void ValidaCifONif_InvalidIds_ReturnsFalse(string id) => Assert.False(AdsUtils.ValidaCifONif(id));

    /// <summary>
    /// IBANs are accepted both with and without spaces.
    /// </summary>
    [Theory]
    [InlineData("ES91 2100 0418 4502 0005 1332")]
    [InlineData("ES9121000418450200051332")]
    public void ValidarDigitControlIban_ValidIban_ReturnsTrue(string iban) => Assert.True(AdsUtils.ValidarDigitControlIban(iban));

    /// <summary>
    /// The first case differs from a valid IBAN only in its check digits; the second is cut short.
    /// </summary>
    [Theory]
    [InlineData("ES92 2100 0418 4502 0005 1332")]
    [InlineData("ES91 2100")]
    public void ValidarDigitControlIban_InvalidIban_ReturnsFalse(string iban) => Assert.False(AdsUtils.ValidarDigitControlIban(iban));
}
