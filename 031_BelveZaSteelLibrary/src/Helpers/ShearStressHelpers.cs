using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.Helpers
{
    /// <summary>
    /// Shared shear-stress computations at section stress points.
    /// </summary>
    public static class ShearStressHelpers
    {
        /// <summary>
        /// Unit shear force applied to read the stress per unit force off the stress point. The
        /// division below cancels it, so its size does not change Sy or Sz.
        /// </summary>
        private const double UnitShear = 1000d;

        /// <summary>
        /// Combined magnitude of the global shear and the torsional shear
        /// at a stress point.
        /// </summary>
        public static double CombinedTau(ISection steelSection, StressPoint stressPoint, SectionalForce force)
        {
            // A NaN SOmega marks a point with no sectorial coordinate. Only points with one take
            // the warping torsion TwEd through the warping term.
            bool isIOrBox = !double.IsNaN(stressPoint.SOmega);

            double tauXY = stressPoint.TauXY(
                vy: force.VyEd,
                vz: force.VzEd,
                mt: 0,
                mw: isIOrBox ? force.TwEd : 0);

            double ttEdSum = isIOrBox == false && IsDoublySymmetricIH(steelSection) == false
                ? force.TtEd + force.TwEd
                : force.TtEd;

            double mtXY = stressPoint.TauXY(
                vy: 0,
                vz: 0,
                mt: ttEdSum,
                mw: 0);

            // Adds the magnitudes so shear and torsional stresses never cancel each other, giving
            // an upper bound on their combined value.
            return Math.Abs(tauXY) + Math.Abs(mtXY);
        }

        /// <summary>
        /// Equivalent first moment of area Sy, derived from the shear stress
        /// of a unit Vz load at the stress point.
        /// </summary>
        public static double EquivalentSy(StressPoint stressPoint, double Iy)
        {
            double vzUnit = UnitShear;
            double tauXzY = stressPoint.TauXY(0, vzUnit, 0, 0);
            // Rearranges tau = V·S / (I·t) to S = tau / V · I · t.
            double sy = tauXzY / vzUnit * Iy * stressPoint.t;
            return sy;
        }

        /// <summary>
        /// Equivalent first moment of area Sz, derived from the shear stress
        /// of a unit Vy load at the stress point. Pairs with <see cref="EquivalentSy"/>.
        /// </summary>
        public static double EquivalentSz(StressPoint stressPoint, double Iz)
        {
            double vyUnit = UnitShear;
            double tauXyZ = stressPoint.TauXY(vyUnit, 0, 0, 0);
            // Same rearrangement as Sy, using Iz and the Vy-driven stress.
            double sz = tauXyZ / vyUnit * Iz * stressPoint.t;
            return sz;
        }

        public static bool IsDoublySymmetricIH(ISection steelSection)
        {
            return steelSection is ParallelFlangeISection ||
                   steelSection is TaperedFlangeISection ||
                   steelSection is WeldedISection;
        }
    }
}
