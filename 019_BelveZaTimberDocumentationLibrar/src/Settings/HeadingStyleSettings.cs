/*
 * Holds global, settable style names used for equation headings and their description headings.
 */
namespace BelveZa.Timber.Documentation.Library.Settings;

public static class HeadingStyleSettings
{
    public static string EquationsHeadingStyle { get; set; } = "Heading3";
    public static string EquationDescriptionHeadingStyle { get; set; } = "Heading4";
}
