
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Loads
{
    /// <summary>
    /// data model for a load case that consists of a point load
    /// </summary>
    internal class PointLoad
    {
        /// <summary>
        /// Position along the member at which all forces and moments of this load act together.
        /// </summary>
        public double? Location { get; set; }

        /// <summary>
        /// lateral load in Z-axis of  column or beam from point load
        /// </summary>
        /// <example>1500</example>
        public double? LoadZ { get; set; }

        /// <summary>
        /// lateral or axial load in Y-axis of column or beam from point load
        /// </summary>
        /// <example>1500</example>
        public double? LoadY { get; set; }

        /// <summary>
        /// applied moment from a point load to the column or beam around Z-axis
        /// </summary>
        /// <example>1500</example>
        public double? MomentZ { get; set; }

        /// <summary>
        /// applied moment from a point load to the column or beam around Y-axis
        /// </summary>
        /// <example>1500</example>
        public double? MomentY { get; set; }

        /// <summary>
        /// a comment or description for the load case, no effect on calculations
        /// </summary>
        /// <example>"Lateral stabilising force"</example>
        public string? Comment { get; set; }
    }
}
