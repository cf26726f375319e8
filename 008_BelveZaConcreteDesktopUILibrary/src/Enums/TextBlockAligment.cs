namespace BelveZa.Concrete.DesktopUI.Library.Enums;

/// <summary>
/// Definuje typ zarovnani textu v textblocku.
/// </summary>
public enum TextBlockHorizontalAligment
{
    /// <summary>
    /// Nidefinovano, pouzije se defaultni zarovnani.
    /// </summary>
    Unknown,
    /// <summary>
    /// Zarovna text k zacatku (k levemu rohu, krerych to je).
    /// </summary>
    Left,
    /// <summary>
    /// Text vycentruje.
    /// </summary>
    Center,
    /// <summary>
    /// Otextuje doprava (k pravemu rohu, pokud to je textbox v danym smeru).
    /// </summary>
    Right
}
/// <summary>
/// Definuje typ zarovnani textu v textblocku.
/// </summary>
public enum TextBlockVerticalAligment
{
    /// <summary>
    /// Nidefinovano, pouzije se defaultni zarovnani.
    /// </summary>
    Unknown,
    /// <summary>
    /// Zarovna text nahoru.
    /// </summary>
    Top,
    /// <summary>
    /// Text vycentruje.
    /// </summary>
    Center,
    /// <summary>
    /// Zarovna text dolu.
    /// </summary>
    Bottom
}
