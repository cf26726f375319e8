/*
 * One layer of rebars, given by count, distance from edge, diameter and an auto spacing flag; all
 * values start null.
 */
namespace DaldaVo.DataModels.Concrete
{
    public class RebarLayer
    {
        public int? NumberOfRebars { get; set; }
        public double? DistanceFromEdge { get; set; }
        public double? Diameter { get; set; }
        public bool? AutoSpacing { get; set; }
    }
}
