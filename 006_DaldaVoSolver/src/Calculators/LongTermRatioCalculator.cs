/*
 * Sums per-load-case first-order sectional forces over a load combination, once with each case's
 * normal factor and once with its long-term factor. Both sums are sampled at 51 points along the
 * member. At each point the long-term deflection is projected onto the direction of the short-term
 * deflection. The sampled pairs are then passed to BelveZa's long-term ratio service. The usual
 * order is to generate both sums from the same results and combination, then call
 * CalculateLongTermRatio.
 */
using DaldaVo.Solver.Models.LoadCombinations;
using DaldaVo.Solver.Models.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Solver.Calculators
{
    internal abstract class LongTermRatioCalculator
    {
        /// <summary>
        /// Every entry in the combination must implement ILongTermLoadCaseWithFactor, or the cast
        /// throws. Every load case must have a result, or First throws. The scaled forces are
        /// accumulated from an empty list through Add.
        /// </summary>
        protected IEnumerable<SectionalForce> GenerateLongTermSectionalForces(IEnumerable<LoadCaseResult> loadCaseResults, LoadCombination loadCombination)
        {
            var sectionalForces = new List<SectionalForce>() as IEnumerable<SectionalForce>;
            foreach (var loadCaseWithFactor in loadCombination.LoadCaseWithFactors)
            {
                var loadCaseWithFactorLongTerm = (ILongTermLoadCaseWithFactor)loadCaseWithFactor;
                var loadCaseResult = loadCaseResults.First(item => item.LoadCase == loadCaseWithFactorLongTerm.LoadCase);
                var factor = loadCaseWithFactorLongTerm.GetLongTermFactor();
                var sf = loadCaseResult.FirstOrderSectionalForces.SectionalForces.MultiplyByFactor(factor);
                sectionalForces = sectionalForces.Add(sf);
            }
            return sectionalForces;
        }

        /// <summary>
        /// Same accumulation as the long-term version, but it uses each case's normal Factor, which
        /// gives the short-term total.
        /// </summary>
        protected IEnumerable<SectionalForce> GenerateSectionalForces(IEnumerable<LoadCaseResult> loadCaseResults, LoadCombination loadCombination)
        {
            var sectionalForces = new List<SectionalForce>() as IEnumerable<SectionalForce>;
            foreach (var loadCaseWithFactor in loadCombination.LoadCaseWithFactors)
            {
                var loadCaseWithFactorLongTerm = (ILongTermLoadCaseWithFactor)loadCaseWithFactor;
                var loadCaseResult = loadCaseResults.First(item => item.LoadCase == loadCaseWithFactorLongTerm.LoadCase);
                var factor = loadCaseWithFactorLongTerm.Factor;
                var sf = loadCaseResult.FirstOrderSectionalForces.SectionalForces.MultiplyByFactor(factor);
                sectionalForces = sectionalForces.Add(sf);
            }
            return sectionalForces;
        }

        /// <summary>
        /// Samples both sets with GetPDSectionalForces, then lets the library compute the ratio
        /// from the projected values.
        /// </summary>
        protected double CalculateLongTermRatio(IEnumerable<SectionalForce> sectionalForces, IEnumerable<SectionalForce> longTermSectionalForces)
        {
            (var PDSectionalForces, var PDLongTermSectionalForces) = GetPDSectionalForces(sectionalForces, longTermSectionalForces);
            return BelveZa.Library.LongTermRatio.LongTermRatioServices.CalculateLongTermRatio(PDSectionalForces, PDLongTermSectionalForces);
        }

        /// <summary>
        /// A null or empty short-term set gives two empty lists. The long-term set is sampled at
        /// the same x values, within the range of the short-term set.
        /// </summary>
        protected (IEnumerable<BelveZa.Library.Models.SectionalForce>, IEnumerable<BelveZa.Library.Models.SectionalForce>) GetPDSectionalForces(IEnumerable<SectionalForce> sectionalForces, IEnumerable<SectionalForce> longTermSectionalForces)
        {
            if (sectionalForces == null || !sectionalForces.Any())
            {
                return (new List<BelveZa.Library.Models.SectionalForce>(), new List<BelveZa.Library.Models.SectionalForce>());
            }
            else
            {
                var PDSectionalForces = new List<BelveZa.Library.Models.SectionalForce>();
                var PDLongTermSectionalForces = new List<BelveZa.Library.Models.SectionalForce>();

                // The sampling range comes from the short-term forces only.
                double xMin = sectionalForces.Min(item => item.Location);
                double xMax = sectionalForces.Max(item => item.Location);
                // Samples 51 evenly spaced points from xMin to xMax inclusive. Floating-point
                // accumulation may push the last step just past xMax and drop it. If xMin equals
                // xMax the step is zero, so a single point is sampled.
                for (double x = xMin; x <= xMax; x += (xMax - xMin) / 50)
                {
                    var sectionalForce = sectionalForces.GetSectionalForceAtLocation(x);
                    var longTermSectionalForce = longTermSectionalForces.GetSectionalForceAtLocation(x);

                    (double CVvalue, double CVlongTermValue) = CalculateLongTermSectionalForcesProjectedOntoShortTerm(sectionalForce, longTermSectionalForce);
                    PDSectionalForces.Add(new BelveZa.Library.Models.SectionalForce(x, CVvalue));
                    PDLongTermSectionalForces.Add(new BelveZa.Library.Models.SectionalForce(x, CVlongTermValue));
                    // When xMin equals xMax the step is zero, so without this break the loop would
                    // never end.
                    if (xMax == xMin) break;
                }
                return (PDSectionalForces, PDLongTermSectionalForces);
            }
        }

        /// <summary>
        /// Works on the strong-axis and weak-axis deflections of each sectional force.
        /// </summary>
        protected virtual (double, double) CalculateLongTermSectionalForcesProjectedOntoShortTerm(SectionalForce sectionalForce, SectionalForce longTermSectionalForce)
        {
            (double value, double value2) = CalculateLongTermSectionalForcesProjectedOntoShortTerm(
                sectionalForce.StrongAxisDeflection, sectionalForce.WeakAxisDeflection,
                longTermSectionalForce.StrongAxisDeflection, longTermSectionalForce.WeakAxisDeflection);
            return (value, value2);
        }

        /// <summary>
        /// Returns the short-term deflection magnitude and the long-term component along it,
        /// floored at 0. For example, short (3, 4) and long (6, 8) give a magnitude of 5 and a dot
        /// product of 50, so the result is (5, 10). A long value of (-3, 0) gives a dot product of
        /// -9, so the result is (5, 0). A zero short vector gives (0, 0).
        /// </summary>
        protected (double, double) CalculateLongTermSectionalForcesProjectedOntoShortTerm(double value1Short, double value2Short, double value1Long, double value2Long)
        {
            double shortSize = Math.Sqrt(value1Short * value1Short + value2Short * value2Short);
            if (shortSize == 0) return (shortSize, 0);
            double dotProduct = value1Short * value1Long + value2Short * value2Long;
            double unitResult = dotProduct / shortSize;
            bool sameDirection = dotProduct >= 0;
            return !sameDirection 
                ? (shortSize, 0) 
                : (shortSize, unitResult);
        }
    }
}
