/*
 * Describes a load spread from a start to an end location, with an axial value and separate start
 * and end values in Y and Z, so each transverse component can differ at the two ends.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Loads
{
    internal class DistributedLoad
    {
        public double? StartLocation { get; set; }
        public double? EndLocation { get; set; }
        public double? AxialLoad { get; set; }
        public double? StartLoadY { get; set; }
        public double? EndLoadY { get; set; }
        public double? StartLoadZ { get; set; }
        public double? EndLoadZ { get; set; }
        public string? Comment { get; set; }
    }
}
