/*
 * Typed per-user settings on top of ApplicationSettingsBase, whose string-keyed indexer stores
 * each value under the name of the property that uses it, so renaming a property moves it to a new
 * key and a value saved under the old name is no longer read. Every property reads and writes
 * through one shared instance, Default, and a change outlasts the run only once Save is called on
 * it.
 */
using System.Configuration;

namespace DaldaVo.DesktopUI.Properties;

/// <summary>
/// The user's own settings, kept between runs: the recent files and the PDF report header.
/// </summary>
internal sealed class Settings : ApplicationSettingsBase
{
    /// <summary>
    /// Synchronized marks the single instance so that reads and writes from several threads go
    /// through a lock.
    /// </summary>
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    /// <summary>
    /// The recent file paths, newest first, separated by ';'.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string RecentFiles
    {
        // The indexer returns object, and with the empty default a fresh profile reads an empty
        // string rather than null.
        get => (string)this[nameof(RecentFiles)];
        set => this[nameof(RecentFiles)] = value;
    }

    /// <summary>
    /// Set when the user has declined the data policy; no usage is tracked then.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool DataPolicyDeclined
    {
        // The default text "False" is converted to the bool false, so a fresh profile reads false.
        get => (bool)this[nameof(DataPolicyDeclined)];
        set => this[nameof(DataPolicyDeclined)] = value;
    }

    /// <summary>
    /// The header image and the nine header cells below (rows top, middle and bottom by columns
    /// left, center and right) are all kept as text, and none has a default value attribute.
    /// </summary>
    [UserScopedSetting]
    public string? PDFHeaderImage
    {
        get => (string?)this[nameof(PDFHeaderImage)];
        set => this[nameof(PDFHeaderImage)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderTopLeft
    {
        get => (string?)this[nameof(PDFHeaderTopLeft)];
        set => this[nameof(PDFHeaderTopLeft)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderTopCenter
    {
        get => (string?)this[nameof(PDFHeaderTopCenter)];
        set => this[nameof(PDFHeaderTopCenter)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderTopRight
    {
        get => (string?)this[nameof(PDFHeaderTopRight)];
        set => this[nameof(PDFHeaderTopRight)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderMiddleLeft
    {
        get => (string?)this[nameof(PDFHeaderMiddleLeft)];
        set => this[nameof(PDFHeaderMiddleLeft)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderMiddleCenter
    {
        get => (string?)this[nameof(PDFHeaderMiddleCenter)];
        set => this[nameof(PDFHeaderMiddleCenter)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderMiddleRight
    {
        get => (string?)this[nameof(PDFHeaderMiddleRight)];
        set => this[nameof(PDFHeaderMiddleRight)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderBottomLeft
    {
        get => (string?)this[nameof(PDFHeaderBottomLeft)];
        set => this[nameof(PDFHeaderBottomLeft)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderBottomCenter
    {
        get => (string?)this[nameof(PDFHeaderBottomCenter)];
        set => this[nameof(PDFHeaderBottomCenter)] = value;
    }

    [UserScopedSetting]
    public string? PDFHeaderBottomRight
    {
        get => (string?)this[nameof(PDFHeaderBottomRight)];
        set => this[nameof(PDFHeaderBottomRight)] = value;
    }
}
