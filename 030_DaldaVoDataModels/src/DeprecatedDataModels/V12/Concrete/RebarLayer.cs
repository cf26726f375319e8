/*
 * Describes one layer of bars by count, distance from the edge and diameter, with a flag for
 * automatic spacing.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class RebarLayer
    {
        public int? NumberOfRebars { get; set; }
        public double? DistanceFromEdge { get; set; }
        public double? Diameter { get; set; }
        public bool? AutoSpacing { get; set; }
    }
}
