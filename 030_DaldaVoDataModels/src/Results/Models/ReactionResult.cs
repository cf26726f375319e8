/*
 * Holds a reaction at one location: a normal force, plus a force and a bending moment about each
 * of the weak and strong axes. All values are nullable.
 */
namespace DaldaVo.DataModels.Results.Models
{
    public class ReactionResult
    {
        public double? Location { get; set; }

        public double? NormalForce { get; set; }

        public double? WeakAxisForce { get; set; }

        public double? WeakAxisBendingMoment { get; set; }

        public double? StrongAxisForce { get; set; }

        public double? StrongAxisBendingMoment { get; set; }
    }
}
