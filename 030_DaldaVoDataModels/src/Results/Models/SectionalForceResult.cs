/*
 * Holds the values at one location: a normal force, and for each of the strong and weak axes a
 * shear force, a design shear force, a bending moment and a deflection. Each value is nullable, so
 * a missing entry stays null rather than zero.
 */
namespace DaldaVo.DataModels.Results.Models
{
    public class SectionalForceResult
    {
        public double? Location { get; set; }

        public double? NormalForce { get; set; }

        public double? StrongAxisShearForce { get; set; }

        public double? StrongAxisDesignShearForce { get; set; }

        public double? WeakAxisShearForce { get; set; }

        public double? WeakAxisDesignShearForce { get; set; }

        public double? StrongAxisBendingMoment { get; set; }

        public double? WeakAxisBendingMoment { get; set; }

        public double? StrongAxisDeflection { get; set; }

        public double? WeakAxisDeflection { get; set; }
    }
}
