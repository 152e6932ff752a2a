using System.ComponentModel.DataAnnotations;

namespace MyApp.Common.Enums;

public enum FormAction
{
    Add,
    Update,
    Clone
}

/// <summary>
/// The kind of identification document of a third party; each Display name is the key of its
/// translated text.
/// </summary>
public enum ClasseTercerEnum
{
    [Display(Name = "NIF")] Nif,
    [Display(Name = "NIF-IVA")] NifIva,
    [Display(Name = "Passaport")] Passaport,
    [Display(Name = "Document oficial del país de residència")] DocumentOficial,
    [Display(Name = "Certificat de residència")] CertificatResidencia,
    [Display(Name = "Altre document probatori")] AltreDocument
}

public enum TipusEfecteCobramentEnum
{
    CobramentAmpare,
    NoCobramentAmpare
}

public record ClasseTercerTypeWrapper
{
    public ClasseTercerEnum Type { get; set; }
    public string DisplayText { get; set; } = string.Empty;
}
