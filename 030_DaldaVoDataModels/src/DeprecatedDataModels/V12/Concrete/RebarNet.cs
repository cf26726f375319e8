/*
 * Describes a bar net by spacing rather than count, plus edge distance, diameter and an automatic
 * spacing flag.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class RebarNet
    {
        public double? Spacing { get; set; }
        public double? DistanceFromEdge { get; set; }
        public double? Diameter { get; set; }
        public bool? AutoSpacing { get; set; }
    }
}
