/*
 * Rebar net given by spacing, edge distance, diameter and an auto spacing flag, each of them
 * nullable.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
{
    internal class RebarNet
    {
        public double? Spacing { get; set; }
        public double? DistanceFromEdge { get; set; }
        public double? Diameter { get; set; }
        public bool? AutoSpacing { get; set; }
    }
}
