/*
 * Holds report settings, namely a title, a description, a list of data points, a header image and
 * nine header text slots. The slots form a grid of top, middle and bottom rows across left, center
 * and right columns. Boolean flags choose which reactions and calculation details the report
 * shows.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal class DocumentationSettings
    {
        public string? DocumentTitle { get; set; }
        public string? Description { get; set; }
        public List<double>? DataPoints { get; set; }
        /// <summary>
        /// System.Text.Json cannot round-trip a Bitmap by itself, so this property depends on the
        /// Bitmap converter that JsonService registers.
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
}
