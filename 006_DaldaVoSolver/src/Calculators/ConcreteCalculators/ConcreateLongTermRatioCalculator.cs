/*
 * Computes a long-term ratio for the strong and the weak bending axis of a concrete member from
 * its load case results. Two sets of first-order sectional forces are built from the same
 * combination: one weights each load case by its combination factor, the other by its long-term
 * factor. Each set is reduced to location and one axis's bending moment and handed to the
 * library's LongTermRatioServices, once per axis. The all-loads entry point wraps every case in a
 * combination with factor 1.0 and then takes the same path.
 */
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Solver.Models.LoadCombinations.Concrete;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Concrete;

namespace DaldaVo.Solver.Calculators.ConcreteCalculators
{
    internal class ConcreateLongTermRatioCalculator
    {
        internal ConcreateLongTermRatioCalculator()
        {
        }

        /// <summary>
        /// Both force sets are built once and reused for the strong-axis and weak-axis ratios.
        /// </summary>
        internal (double StrongAxisLongTermRatio, double WeakAxisLongTermRatio) CalculateLongTermRatio(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, ConcreteLoadCombination loadCombination)
        {
            var sectionalForces = GenerateSectionalForces(loadCaseResults, loadCombination);
            var longTermSectionalForces = GenerateLongTermSectionalForces(loadCaseResults, loadCombination);
            var strongAxisLongTermRatio = CalculateLongTermRatio(sectionalForces, longTermSectionalForces, AxisType.Strong);
            var weakAxisLongTermRatio = CalculateLongTermRatio(sectionalForces, longTermSectionalForces, AxisType.Weak);
            return (strongAxisLongTermRatio, weakAxisLongTermRatio);
        }

        /// <summary>
        /// Each case gets factor 1.0. The combination name and imperfection type are fixed values
        /// that the ratio path shown here never reads.
        /// </summary>
        internal (double StrongAxisLongTermRatio, double WeakAxisLongTermRatio) CalculateLongTermRatioForAllLoads(IEnumerable<ConcreteLoadCaseResult> loadCaseResults)
        {
            var loadCaseWithFactors = new List<ConcreteLoadCaseWithFactor>();
            foreach (var loadCaseResult in loadCaseResults)
            {
                loadCaseWithFactors.Add(new ConcreteLoadCaseWithFactor(loadCaseResult.LoadCase, 1.0));
            }
            var loadCombination = new ConcreteLoadCombination(loadCaseWithFactors, "All Loads", Enums.ImperfectionType.PositiveStrongAxis, null);
            return CalculateLongTermRatio(loadCaseResults, loadCombination);
        }

        /// <summary>
        /// Every case in the combination must have a matching result, or First throws
        /// InvalidOperationException. An empty combination returns the empty starting list.
        /// </summary>
        private IEnumerable<SectionalForce> GenerateLongTermSectionalForces(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, ConcreteLoadCombination loadCombination)
        {
            IEnumerable<SectionalForce> sectionalForces = new List<SectionalForce>();
            foreach (var loadCaseWithFactor in loadCombination.LoadCaseWithFactors)
            {
                var loadCaseResult = loadCaseResults.First(item => item.LoadCase == loadCaseWithFactor.LoadCase);
                var factor = loadCaseWithFactor.GetLongTermFactor();
                var sectionalForceForLoadCase = loadCaseResult.FirstOrderSectionalForces.SectionalForces.MultiplyByFactor(factor);
                // Add's result is assigned back, so the running total is whatever each Add call
                // returns.
                sectionalForces = sectionalForces.Add(sectionalForceForLoadCase);
            }
            return sectionalForces;
        }

        /// <summary>
        /// Mirrors the long-term builder but uses the plain combination factor. For a case with
        /// factor 1.5, its first-order forces go through MultiplyByFactor(1.5) before being added.
        /// </summary>
        private IEnumerable<SectionalForce> GenerateSectionalForces(IEnumerable<ConcreteLoadCaseResult> loadCaseResults, ConcreteLoadCombination loadCombination)
        {
            IEnumerable<SectionalForce> sectionalForces = new List<SectionalForce>();
            foreach (var loadCaseWithFactor in loadCombination.LoadCaseWithFactors)
            {
                var loadCaseResult = loadCaseResults.First(item => item.LoadCase == loadCaseWithFactor.LoadCase);
                var factor = loadCaseWithFactor.Factor;
                var sectionalForceForLoadCase = loadCaseResult.FirstOrderSectionalForces.SectionalForces.MultiplyByFactor(factor);
                sectionalForces = sectionalForces.Add(sectionalForceForLoadCase);
            }
            return sectionalForces;
        }

        /// <summary>
        /// Both sets are projected onto the same axis, so the service compares the total and
        /// long-term moments about that one axis.
        /// </summary>
        private double CalculateLongTermRatio(IEnumerable<SectionalForce> sectionalForces, IEnumerable<SectionalForce> longTermSectionalForces, AxisType axisType)
        {
            var sectionalForcesPD = ConvertToPDSectionalForces(sectionalForces, axisType);
            var longTermSectionalForcesPD = ConvertToPDSectionalForces(longTermSectionalForces, axisType);
            return BelveZa.Concrete.Library.Services.LongTermRatio.LongTermRatioServices.CalculateLongTermRatio(sectionalForcesPD, longTermSectionalForcesPD);
        }

        /// <summary>
        /// Only Location and the chosen axis's bending moment are passed on. No other component of
        /// the sectional force reaches the service.
        /// </summary>
        private IEnumerable<BelveZa.Concrete.Library.Services.LongTermRatio.SectionalForce> ConvertToPDSectionalForces(IEnumerable<SectionalForce> sectionalForces, AxisType axisType)
        {
            return sectionalForces.Select(sectionalForce => new BelveZa.Concrete.Library.Services.LongTermRatio.SectionalForce(sectionalForce.Location, axisType == AxisType.Strong ? sectionalForce.StrongAxisBendingMoment : sectionalForce.WeakAxisBendingMoment));
        }

        /// <summary>
        /// Selects which bending moment ConvertToPDSectionalForces reads.
        /// </summary>
        private enum AxisType
        {
            Strong,
            Weak
        }
    }
}
