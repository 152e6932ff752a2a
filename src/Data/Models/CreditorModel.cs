using System.Text.Json;
using MyApp.Common.Enums;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Features.TipusCreditorFeatures.Projections;

namespace MyApp.Creditors.StdFormPlugin.Data.Models;

/// <summary>
/// The creditor that the form edits: the stored fields and the objects its lists bind to. Setting
/// an object sets its code; a null object, or the empty one that a load gives for a code with no
/// row, leaves the code as it is, so a code whose object was not loaded is kept.
/// </summary>
public class CreditorModel : CreditorRootModel
{
    private PaisMinimalRes? _pais;
    private PaisMinimalRes? _paisBanc;
    private MonedaMinimalRes? _monedaFactura;
    private IdiomaMinimalRes? _idioma;
    private FormaPagoMinimalRes? _formaPago;
    private ModalitatIvaMinimalRes? _modalitatIva;
    private BancEmpreMinimalRes? _bancPrevist;
    private BancMinimalRes? _banc;
    private TipusCreditorMinimalRes? _tipusCreditor;
    private SiiIdTypeMinimalRes? _siiIdType;
    private ClasseTercerTypeWrapper? _classeCreditor;
    private CompteMinimalRes? _compteComptable;
    private string? _estatNet;

    public PaisMinimalRes? Pais
    {
        get => _pais;
        set { _pais = value; if (value is not null) CodiPais = value.CodiPais; }
    }

    public PaisMinimalRes? PaisBanc
    {
        get => _paisBanc;
        set { _paisBanc = value; if (value is not null) CodiPaisBanc = value.CodiPais; }
    }

    public MonedaMinimalRes? MonedaFactura
    {
        get => _monedaFactura;
        set { _monedaFactura = value; if (value is not null) CodiMonedaFactura = value.CodiMoneda; }
    }

    public IdiomaMinimalRes? Idioma
    {
        get => _idioma;
        set { _idioma = value; if (value is not null) CodiIdioma = value.CodiIdioma; }
    }

    public FormaPagoMinimalRes? FormaPago
    {
        get => _formaPago;
        set { _formaPago = value; if (value is not null) CodiFormaPago = value.CodiFormaPago; }
    }

    public ModalitatIvaMinimalRes? ModalitatIva
    {
        get => _modalitatIva;
        set { _modalitatIva = value; if (value is not null) CodiModalitatIva = value.CodiModalitatIva; }
    }

    public BancEmpreMinimalRes? BancPrevist
    {
        get => _bancPrevist;
        set { _bancPrevist = value; if (value is { CodiBancEmpresa: > 0 }) CodiBancPrevist = value.CodiBancEmpresa; }
    }

    public BancMinimalRes? Banc
    {
        get => _banc;
        set { _banc = value; if (value is not null) CodiBanc = value.CodiBanc; }
    }

    public TipusCreditorMinimalRes? TipusCreditor
    {
        get => _tipusCreditor;
        set { _tipusCreditor = value; if (value is not null) CodiTipusCreditor = value.CodiTipusCreditor; }
    }

    public SiiIdTypeMinimalRes? SiiIdType
    {
        get => _siiIdType;
        set { _siiIdType = value; if (!string.IsNullOrEmpty(value?.CodiSiiIdType)) CodiSiiIdType = value.CodiSiiIdType; }
    }

    public ClasseTercerTypeWrapper? ClasseCreditor
    {
        get => _classeCreditor;
        set { _classeCreditor = value; if (value is not null) CodiClasseCreditor = value.Type; }
    }

    public CompteMinimalRes? CompteComptable
    {
        get => _compteComptable;
        set { _compteComptable = value; if (value is not null) CodiCompteComptable = value.CodiCompte; }
    }

    /// <summary>
    /// The whole IBAN of the bank fields: country and check digits, entity, branch, control
    /// digits and account number. Writing it (spaces ignored) fills those fields.
    /// </summary>
    public string CodiIbanNormalitzat
    {
        get => Iban + CodiBanc + Sucursal + DigitControl + NumCompta;
        set
        {
            var iban = (value ?? string.Empty).Replace(" ", string.Empty).PadRight(24);
            Iban = iban[..4].Trim();
            CodiBanc = iban[4..8].Trim();
            Sucursal = iban[8..12].Trim();
            DigitControl = iban[12..14].Trim();
            NumCompta = iban[14..].Trim();
        }
    }

    public bool IsNew { get; private set; }

    /// <summary>
    /// Whether a stored field changed since SetIsClean.
    /// </summary>
    public bool IsDirty => _estatNet != JsonSerializer.Serialize<CreditorRootModel>(this);

    public void SetIsNew() => IsNew = true;

    public void SetIsClean() => _estatNet = JsonSerializer.Serialize<CreditorRootModel>(this);
}
