/*
 * Report settings: title, description, a list of numeric data points, and a header image. The
 * header text is split into nine slots that form a grid of top, middle and bottom rows by left,
 * center and right columns. Flags choose which reactions and calculation details are shown.
 */
using System.Drawing;

namespace DaldaVo.DataModels.Settings;

public class DocumentationSettings
{
    #region Properties

    public string? DocumentTitle { get; set; }
    public string? Description { get; set; }
    public List<double>? DataPoints { get; set; }
    /// <summary>
    /// The current JsonService writes this image as a Base64 string, in the image's own format or
    /// as PNG for an in-memory image. If saving fails, an empty string is written, and an empty
    /// string reads back as null.
    /// </summary>
    public Bitmap? HeaderImage { get; set; }
    public string? HeaderTopLeft { get; set; }
    public string? HeaderMiddleLeft { get; set; }
    public string? HeaderBottomLeft { get; set; }
    public string? HeaderTopCenter { get; set; }
    public string? HeaderMiddleCenter { get; set; }
    public string? HeaderBottomCenter { get; set; }
    public string? HeaderTopRight { get; set; }
    public string? HeaderMiddleRight { get; set; }
    public string? HeaderBottomRight { get; set; }
    public bool? ShowCaracteristicReactions { get; set; }
    public bool? ShowDetailedLoadCombinationInfo { get; set; }
    public bool? ShowCalculationDetailsULS { get; set; }
    public bool? ShowCalculationDetailsSLS { get; set; }
    public bool? ShowCalculationDetailsFire { get; set; }

    #endregion
}
