/*
 * A distributed torsional moment varying linearly from TorsionAtStart to TorsionAtEnd along its
 * element. Torsion is its only nonzero particular result; all bending, shear, axial and deflection
 * results are zero.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Loads
{
    public class DistributedTorsionalMoment : ElementLoad
    {
        public double TorsionAtStart { get; }
        public double TorsionAtEnd { get; }

        internal override double GetPartikularElongation(double x)
        {
            return 0;
        }
        internal override double GetPartikularNormalForce(double x)
        {
            return 0;
        }
        internal override double GetPartikularStrongAxisBendingMoment(double x)
        {
            return 0;
        }
        internal override double GetPartikularStrongAxisDeflection(double x)
        {
            return 0;
        }
        internal override double GetPartikularStrongAxisRotation(double x)
        {
            return 0;
        }
        internal override double GetPartikularStrongAxisShearForce(double x)
        {
            return 0;
        }
        /// <summary>
        /// Returns TorsionAtStart·(x - l/2) minus (TorsionAtEnd - TorsionAtStart)(l² - 3x²)/(6l),
        /// the same polynomial as DistributedAxialLoad's normal force with the opposite sign. For a
        /// uniform 3 on l = 2, this gives -3 at x = 0, 0 at x = 1 and 3 at x = 2.
        /// </summary>
        internal override double GetPartikularTorsion(double x)
        {
            //Integration coefficients
            var l = this.Element.Length;
            var cq0 = (((-0.5 * TorsionAtStart * l + TorsionAtStart * x)));
            var cq1 = (((-0.16666666666666666 * (TorsionAtEnd - TorsionAtStart) * (Math.Pow(l, 2) - 3 * Math.Pow(x, 2)) / l)));
            return cq0 + cq1;
        }
        internal override double GetPartikularWeakAxisBendingMoment(double x)
        {
            return 0;
        }
        internal override double GetPartikularWeakAxisDeflection(double x)
        {
            return 0;
        }
        internal override double GetPartikularWeakAxisRotation(double x)
        {
            return 0;
        }
        internal override double GetPartikularWeakAxisShearForce(double x)
        {
            return 0;
        }

        /// <summary>
        /// The builder passes in a load vector already converted to global coordinates; the two
        /// magnitudes feed only GetPartikularTorsion.
        /// </summary>
        internal DistributedTorsionalMoment(FEAVector loadVector, Element element, double torsionAtStart, double torsionAtEnd)
            : base(loadVector, element)
        {
            TorsionAtStart = torsionAtStart;
            TorsionAtEnd = torsionAtEnd;
        }
    }
}
