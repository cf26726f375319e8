/*
 * One rebar layer, given by bar count, diameter, edge distance and an auto-spacing flag.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    internal class RebarLayer
    {
        public int? NumberOfRebars { get; set; }

        public double? DistanceFromEdge { get; set; }

        public double? Diameter { get; set; }

        public bool? AutoSpacing { get; set; }
    }
}
