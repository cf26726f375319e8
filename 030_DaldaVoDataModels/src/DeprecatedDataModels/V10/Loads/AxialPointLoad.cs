
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Loads
{
    /// <summary>
    /// data model for a load case that consists of an axial point load
    /// </summary>
    internal class AxialPointLoad
    {
        /// <summary>
        /// Position along the member; units follow the rest of the file.
        /// </summary>
        public double? Location { get; set; }

        /// <summary>
        /// Axial load applied to the column or beam from point load
        /// </summary>
        /// <example>-3000</example>
        public double? Load { get; set; }

        /// <summary>
        /// eccentricity of load y direction
        /// </summary>
        /// <example>1.0</example>
        public double? EccentricityY { get; set; }

        /// <summary>
        /// eccentricity of load z direction
        /// </summary>
        /// <example>1.0</example>
        public double? EccentricityZ { get; set; }

        /// <summary>
        /// a comment or description for the load case, no effect on calculations
        /// </summary>
        /// <example>"Lateral stabilising force"</example>
        public string? Comment { get; set; }
    }
}
