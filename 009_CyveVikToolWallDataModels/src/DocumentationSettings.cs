/*
 * Carries the document title, description, an optional header image and nine header text cells,
 * arranged as top/middle/bottom rows by left/center/right columns.
 */
using System.Drawing;

namespace CyveVik.Tool.Wall.DataModels;

public class DocumentationSettings
{
    public string DocumentTitle { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Stored in JSON as a base64 string through the Bitmap converter that JsonService registers.
    /// </summary>
    public Bitmap? HeaderImage { get; set; }
    public string HeaderTopLeft { get; set; }
    public string HeaderMiddleLeft { get; set; }
    public string HeaderBottomLeft { get; set; }
    public string HeaderTopCenter { get; set; }
    public string HeaderMiddleCenter { get; set; }
    public string HeaderBottomCenter { get; set; }
    public string HeaderTopRight { get; set; }
    public string HeaderMiddleRight { get; set; }
    public string HeaderBottomRight { get; set; }
}
