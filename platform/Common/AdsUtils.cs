/*
 * Validates Spanish tax identifiers and IBANs from their check characters alone. Both methods
 * accept lower-case letters and return false on null, empty or badly shaped input instead of
 * throwing.
 */
namespace MyApp.Common;

public static class AdsUtils
{
    /// <summary>True when <paramref name="cif"/> is a valid Spanish NIF, NIE or CIF.</summary>
    public static bool ValidaCifONif(string cif)
    {
        if (string.IsNullOrEmpty(cif) || cif.Length != 9) return false;
        var value = cif.ToUpperInvariant();
        var first = value[0];
        var middle = value[1..8];
        var control = value[8];

        if (char.IsAsciiDigit(first) || "XYZKLM".Contains(first))
        {
            // X, Y and Z become the digits 0, 1 and 2, so "Y" with "1234567" gives 11234567; K, L
            // and M are dropped, and a leading digit is kept.
            var number = "XYZ".Contains(first) ? "XYZ".IndexOf(first) + middle : "KLM".Contains(first) ? middle : first + middle;
            return number.All(char.IsAsciiDigit)
                && control == "TRWAGMYFPDXBNJZSQVHLCKE"[int.Parse(number) % 23];
        }

        if (!"ABCDEFGHJNPQRSUVW".Contains(first) || !middle.All(char.IsAsciiDigit)) return false;
        var sum = 0;
        for (var i = 0; i < 7; i++)
        {
            var digit = middle[i] - '0';
            // Indexes 1, 3 and 5 count once; the other digits are doubled and their two digits
            // added, so 7 gives 14 and then 1 + 4 = 5.
            sum += i % 2 == 1 ? digit : digit * 2 / 10 + digit * 2 % 10;
        }
        // A sum of 23 gives control digit 7, and a sum of 30 gives 0.
        var controlDigit = (10 - sum % 10) % 10;
        var controlLetter = "JABCDEFGHI"[controlDigit];
        if ("PQRSNW".Contains(first)) return control == controlLetter;
        if ("ABEH".Contains(first)) return control == (char)('0' + controlDigit);
        return control == controlLetter || control == (char)('0' + controlDigit);
    }

    /// <summary>True when <paramref name="iban"/> (spaces ignored) passes the ISO 13616 mod-97 check.</summary>
    public static bool ValidarDigitControlIban(string iban)
    {
        if (string.IsNullOrEmpty(iban)) return false;
        var value = iban.Replace(" ", "").ToUpperInvariant();
        if (value.Length is < 15 or > 34 || !value.All(char.IsAsciiLetterOrDigit)
            || !char.IsAsciiLetter(value[0]) || !char.IsAsciiLetter(value[1])
            || !char.IsAsciiDigit(value[2]) || !char.IsAsciiDigit(value[3])) return false;
        var remainder = 0;
        foreach (var c in value[4..] + value[..4])
        {
            var n = char.IsAsciiDigit(c) ? c - '0' : c - 'A' + 10;
            // Letters are two-digit values (A = 10 up to Z = 35), so the running remainder shifts
            // by 100 for a letter and by 10 for a digit.
            remainder = (remainder * (n < 10 ? 10 : 100) + n) % 97;
        }
        return remainder == 1;
    }
}
