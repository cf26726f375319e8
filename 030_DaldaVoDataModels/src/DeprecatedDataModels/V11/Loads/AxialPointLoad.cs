/*
 * Describes an axial point load at one location, with optional eccentricities in Y and Z and a
 * comment.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Loads
{
    internal class AxialPointLoad
    {
        public double? Location { get; set; }
        public double? Load { get; set; }
        public double? EccentricityY { get; set; }
        public double? EccentricityZ { get; set; }
        public string? Comment { get; set; }
    }
}
