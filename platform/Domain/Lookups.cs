/*
 * Plain lookup entities with public setters and no behaviour. ExtendedAppDbContext keys each one
 * by its code, and keys BancEmpresa and Compte by CodiEmpresa plus code, so the same code can
 * repeat across companies.
 */
using MyApp.Common.Enums;

namespace MyApp.Domain.Entities;

// The lookup tables that a creditor's codes point at.

public class Pais
{
    public string CodiPais { get; set; } = string.Empty;
    public string NomPais { get; set; } = string.Empty;
}

public class Moneda
{
    public string CodiMoneda { get; set; } = string.Empty;
    public string NomMoneda { get; set; } = string.Empty;
}

/// <summary>
/// TipusEfecteCobrament is stored as the enum's int by default, matching the field of the same name
/// in FormaPagoMinimalRes.
/// </summary>
public class FormaPago
{
    public string CodiFormaPago { get; set; } = string.Empty;
    public string NomFormaPago { get; set; } = string.Empty;
    public TipusEfecteCobramentEnum TipusEfecteCobrament { get; set; }
}

/// <summary>
/// Its int key is stored as given, not generated.
/// </summary>
public class ModalitatIva
{
    public int CodiModalitatIva { get; set; }
    public string Descripcio { get; set; } = string.Empty;
}

public class Banc
{
    public string CodiBanc { get; set; } = string.Empty;
    public string NomBanc { get; set; } = string.Empty;
    public string BicSepa { get; set; } = string.Empty;
}

public class BancEmpresa
{
    public int CodiEmpresa { get; set; }
    public int CodiBancEmpresa { get; set; }
    public string NomBanc { get; set; } = string.Empty;
}

public class SiiIdType
{
    public string CodiSiiIdType { get; set; } = string.Empty;
    public string NomSiiIdType { get; set; } = string.Empty;
}

public class TipusCreditor
{
    public int CodiTipusCreditor { get; set; }
    public string Descripcio { get; set; } = string.Empty;
}

public class Compte
{
    public int CodiEmpresa { get; set; }
    public string CodiCompte { get; set; } = string.Empty;
    public string NomCompte { get; set; } = string.Empty;
}

/// <summary>
/// Values are stored as text whatever they hold: the seed stores "S" for one parameter and the
/// prefix "400" for another.
/// </summary>
public class Parametre
{
    public int CodiParametre { get; set; }
    public string Valor { get; set; } = string.Empty;
}
