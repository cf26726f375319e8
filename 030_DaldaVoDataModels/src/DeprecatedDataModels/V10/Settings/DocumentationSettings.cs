using System.Collections.Generic;
using System.Drawing;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    /// <summary>
    /// data model for settings related to documentation of the daldaVo project
    /// </summary>
    internal class DocumentationSettings
    {
        /// <summary>
        /// All documentation fields are optional; null means the file held no value for them.
        /// </summary>
        public string? DocumentTitle { get; set; }

        /// <summary>
        /// Description of the project, can also site certain design choices, unexpected aspects and important project information (Describe of your final properties)
        /// </summary>
        public string? Description { get; set; }

        #region Applied Data Points

        /// <summary>
        /// List of applied datapoints if project should be calculated from datapoint values
        /// </summary>
        public List<double>? DataPoints { get; set; }

        #endregion

        #region Header - this section controls customized headers and footers for the documentation output

        /// <summary>
        /// header image in documentation output
        /// </summary>
        public Bitmap? HeaderImage { get; set; }

        /// <summary>
        /// text located in top left corner of header
        /// </summary>
        public string? HeaderTopLeft { get; set; }

        /// <summary>
        /// text located in middle left area of header
        /// </summary>
        public string? HeaderMiddleLeft { get; set; }

        /// <summary>
        /// text located in bottom left corner of header
        /// </summary>
        public string? HeaderBottomLeft { get; set; }

        /// <summary>
        /// text located in top center of header
        /// </summary>
        public string? HeaderTopCenter { get; set; }

        /// <summary>
        /// text located in middle center of header
        /// </summary>
        public string? HeaderMiddleCenter { get; set; }

        /// <summary>
        /// text located in bottom center of header
        /// </summary>
        public string? HeaderBottomCenter { get; set; }

        /// <summary>
        /// text located in top right corner of header
        /// </summary>
        public string? HeaderTopRight { get; set; }

        /// <summary>
        /// text located in middle right area of header
        /// </summary>
        public string? HeaderMiddleRight { get; set; }

        /// <summary>
        /// text located in bottom right corner of header
        /// </summary>
        public string? HeaderBottomRight { get; set; }

        #endregion


        #region Details To print

        /// <summary>
        /// true, if there should be a printed characteristic reactions and internal forces in the output file
        /// </summary>
        /// <example>true</example>
        public bool? ShowCaracteristicReactions { get; set; }

        /// <summary>
        /// true, if there should be information about load combinations and load cases in the output file
        /// </summary>
        /// <example>true</example>
        public bool? ShowDetailedLoadCombinationInfo { get; set; }

        /// <summary>
        /// true, if there should be calculation details for ULS cases (Calculation and results overview, more detailed strength check calculation and buckling check)
        /// </summary>
        /// <example>true</example>
        public bool? ShowCalculationDetailsULS { get; set; }

        /// <summary>
        /// true, if there should be calculation details for SLS cases
        /// </summary>
        /// <example>true</example>
        public bool? ShowCalculationDetailsSLS { get; set; }

        /// <summary>
        /// true, if there should be calculation details for Fire
        /// </summary>
        /// <example>true</example>
        public bool? ShowCalculationDetailsFire { get; set; }

        #endregion

    }
}
