/*
 * Global, settable names of the document styles used for equation-group and equation-description
 * headings.
 */
namespace BelveZa.Concrete.Documentation.Library.Settings;

public static class HeadingStyleSettings
{
    public static string EquationsHeadingStyle { get; set; } = "Heading3";

    public static string EquationDescriptionHeadingStyle { get; set; } = "Heading4";
}
