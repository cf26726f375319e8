namespace BelveZa.Steel.Documentation.Library.Settings;

/// <summary>
/// Contains all the relevant header styles used when generating the pdf.
/// </summary>
public static class HeaderStyleSettings
{
    /// <summary>
    /// The heading 3 header style, used for all applicable headers in the document
    /// </summary>
    public static string EquationsHeadingStyle { get; set; } = "Heading3";
    
    /// <summary>
    /// The heading 4 style, used for all applicable headers in the document. Heading 4 is used when the document text for conciseness
    /// </summary>
    public static string EquationDescriptionHeadingStyle { get; set; } = "Heading4";
}
