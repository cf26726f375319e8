namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Loads
{
    /// <summary>
    /// data model for a load case that consists of a distributed load
    /// </summary>
    internal class DistributedLoad
    {
        /// <summary>
        /// The start and end locations bound the span over which the Y and Z loads are interpolated
        /// and the axial load stays constant.
        /// </summary>
        public double? StartLocation { get; set; }

        /// <summary>
        /// Nothing here forces the end to lie past the start.
        /// </summary>
        public double? EndLocation { get; set; }

        /// <summary>
        /// constant axial load applied between the 2 locations of the distributed load
        /// </summary>
        /// <example>2000</example>
        public double? AxialLoad { get; set; }

        /// <summary>
        /// interpolated  load in Y-axis applied to the beam or column
        /// </summary>
        /// <example>500</example>
        public double? StartLoadY { get; set; }

        /// <summary>
        /// interpolated  load in Y-axis applied to the beam or column
        /// </summary>
        /// <example>1000</example>
        public double? EndLoadY { get; set; }

        /// <summary>
        /// interpolated  load in Z-axis applied to the column 
        /// </summary>
        /// <example>500</example>
        public double? StartLoadZ { get; set; }

        /// <summary>
        /// interpolated  load in Z-axis applied to the column 
        /// </summary>
        /// <example>1000</example>
        public double? EndLoadZ { get; set; }

        /// <summary>
        /// a comment or description for the load case, no effect on calculations
        /// </summary>
        /// <example>"Lateral stabilising force"</example>
        public string? Comment { get; set; }
    }
}
