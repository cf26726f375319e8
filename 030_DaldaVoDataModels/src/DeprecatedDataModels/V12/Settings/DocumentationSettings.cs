/*
 * Report layout input: title, description, a list of data points and a header image. It holds nine
 * header texts on a grid of top, middle and bottom rows by left, center and right columns, plus
 * flags choosing which reaction and calculation details are shown.
 */
using System.Drawing;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings;

internal class DocumentationSettings
{
    public string? DocumentTitle { get; set; } = null;
    public string? Description { get; set; } = null;
    public List<double>? DataPoints { get; set; } = null;

    /// <summary>
    /// Bitmap has no built-in JSON form, so JsonService registers a bitmap converter for it.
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
}
