/*
 * Lightweight records that hold just the code and display fields of each lookup table, without the
 * entities' EF mapping. Equality compares every declared property, so a match needs all fields
 * equal: two FormaPagoMinimalRes with code "TRF" but different TipusEfecteCobrament values are not
 * equal. The setters are public, so changing a property after an instance is placed in a
 * hash-based set or dictionary changes its hash, and the instance can no longer be found there.
 */
using MyApp.Common.Enums;

// The minimal projections that the lists and the form bind to. Records, so a loaded value
// equals its item in a list.
namespace MyApp.Application.Features.PaisFeatures.Projections
{
    public record PaisMinimalRes
    {
        public string CodiPais { get; set; } = string.Empty;
        public string NomPais { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.MonedaFeatures.Projections
{
    public record MonedaMinimalRes
    {
        public string CodiMoneda { get; set; } = string.Empty;
        public string NomMoneda { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.IdiomaFeatures.Projections
{
    /// <summary>
    /// Unlike the other records, this one carries no display text, so equality rests on the code
    /// alone.
    /// </summary>
    public record IdiomaMinimalRes
    {
        public string CodiIdioma { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.FormaPagoFeatures.Projections
{
    public record FormaPagoMinimalRes
    {
        public string CodiFormaPago { get; set; } = string.Empty;
        public string NomFormaPago { get; set; } = string.Empty;
        public TipusEfecteCobramentEnum TipusEfecteCobrament { get; set; }
    }
}

namespace MyApp.Application.Features.TipusCreditorFeatures.Projections
{
    public record TipusCreditorMinimalRes
    {
        public int CodiTipusCreditor { get; set; }
        public string Descripcio { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.ModalitatIvaFeatures.Projections
{
    public record ModalitatIvaMinimalRes
    {
        public int CodiModalitatIva { get; set; }
        public string Descripcio { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.BancEmpreFeatures.Projections
{
    /// <summary>
    /// Carries both parts of BancEmpresa's composite key, so equal bank codes from different
    /// companies stay distinct values.
    /// </summary>
    public record BancEmpreMinimalRes
    {
        public int CodiEmpresa { get; set; }
        public int CodiBancEmpresa { get; set; }
        public string NomBanc { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.BancFeatures.Projections
{
    public record BancMinimalRes
    {
        public string CodiBanc { get; set; } = string.Empty;
        public string NomBanc { get; set; } = string.Empty;
        public string BicSepa { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.SiiIdTypeFeatures.Projections
{
    public record SiiIdTypeMinimalRes
    {
        public string CodiSiiIdType { get; set; } = string.Empty;
        public string NomSiiIdType { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.CompteFeatures.Projections
{
    /// <summary>
    /// Has no CodiEmpresa although Compte is keyed by company and code, so accounts with the same
    /// code in two companies compare equal.
    /// </summary>
    public record CompteMinimalRes
    {
        public string CodiCompte { get; set; } = string.Empty;
        public string NomCompte { get; set; } = string.Empty;
    }
}

namespace MyApp.Application.Features.ParametreFeatures.Projections
{
    /// <summary>
    /// CodiParametre is an int like Parametre's key, and Valor is always text, such as "S" or "400"
    /// in the seed data.
    /// </summary>
    public record ParametreMinimalRes
    {
        public int CodiParametre { get; set; }
        public string Valor { get; set; } = string.Empty;
    }
}
