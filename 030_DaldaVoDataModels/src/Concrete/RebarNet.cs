/*
 * A rebar net laid out by spacing rather than by count; every field is nullable.
 */
namespace DaldaVo.DataModels.Concrete
{
    public class RebarNet
    {
        public double? Spacing { get; set; }
        public double? DistanceFromEdge { get; set; }
        public double? Diameter { get; set; }
        public bool? AutoSpacing { get; set; }
    }
}
