/*
 * One rebar net, given by bar spacing, diameter, edge distance and an auto-spacing flag.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    internal class RebarNet
    {
        public double? Spacing { get; set; }

        public double? DistanceFromEdge { get; set; }

        public double? Diameter { get; set; }

        public bool? AutoSpacing { get; set; }
    }
}
