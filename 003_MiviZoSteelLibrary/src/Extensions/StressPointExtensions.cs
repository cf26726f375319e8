/*
 * Converts stress points from the cross-section properties calculator into library StressPoint
 * objects. ConvertToIStressPoint maps each input in order to a new list, and ConvertToStressPoint
 * builds each point by negating both coordinates, copying the section constants and deriving the
 * two static moments. The static moments come from asking the source point for a shear stress
 * under a unit value and scaling it back up.
 */
using System.Collections.Generic;
using MiviZo.Steel.Library.Models;

namespace MiviZo.Steel.Library.Extensions
{
    internal static class StressPointExtensions
    {
        internal static StressPoint ConvertToStressPoint(this MiviZo.Steel.CrossSectionPropertiesCalculator.Models.StressPoint stressPoint, ITauMxTCalculator tauMxTCalculator)
        {
            // Negating both Y and Z mirrors the point through the origin; the two NaN arguments
            // leave those values unset, and the same calculator instance is handed to every
            // converted point.
            return new StressPoint(
                -stressPoint.Coordinate.Y,
                -stressPoint.Coordinate.Z,
                stressPoint.Thickness,
                double.NaN,
                stressPoint.CrossSectionalArea,
                stressPoint.StrongAxisMomentOfIntertia,
                stressPoint.WeakAxisMomentOfIntertia,
                stressPoint.TorsionalConstant,
                stressPoint.WarpingConstant,
                stressPoint.StrongAxisStaticlMoment(),
                stressPoint.WeakAxisStaticlMoment(),
                double.NaN,
                tauMxTCalculator);
        }

        internal static List<StressPoint> ConvertToIStressPoint(this IEnumerable<MiviZo.Steel.CrossSectionPropertiesCalculator.Models.StressPoint> stressPoints, ITauMxTCalculator tauMxTCalculator)
        {
            List<StressPoint> res = new();
            foreach (MiviZo.Steel.CrossSectionPropertiesCalculator.Models.StressPoint stressPoint in stressPoints)
            {
                res.Add(stressPoint.ConvertToStressPoint(tauMxTCalculator));
            }
            return res;
        }

        private static double StrongAxisStaticlMoment(this MiviZo.Steel.CrossSectionPropertiesCalculator.Models.StressPoint stressPoint)
        {
            // The shear stress is requested with 1 in the first argument only and multiplied by
            // moment of inertia times thickness; dividing by sigmaM = 1 changes nothing, e.g. tauM
            // 0.5, moi 200, t 2 gives 200.
            var sigmaM = 1;
            var moi = stressPoint.StrongAxisMomentOfIntertia;
            var tauM = stressPoint.GetShearStress(sigmaM, 0, 0, 0);
            var t = stressPoint.Thickness;
            return tauM * (moi * t) / sigmaM;
        }

        private static double WeakAxisStaticlMoment(this MiviZo.Steel.CrossSectionPropertiesCalculator.Models.StressPoint stressPoint)
        {
            // Same derivation as the strong axis, but the unit value goes in the second argument
            // and the weak-axis moment of inertia scales it.
            var sigmaM = 1;
            var moi = stressPoint.WeakAxisMomentOfIntertia;
            var tauM = stressPoint.GetShearStress(0, sigmaM, 0, 0);
            var t = stressPoint.Thickness;
            return tauM * (moi * t) / sigmaM;
        }
    }
}
