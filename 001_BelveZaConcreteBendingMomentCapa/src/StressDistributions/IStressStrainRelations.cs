/*
 * Defines the contract for a stress-strain law evaluated along depth x from the top fibre, plus
 * default methods built on it. Strain is taken as linear in x, equal to EpsilonAtTop at x = 0 and
 * zero at x = xNeutralAxis, so both properties must be set before stress is requested. The default
 * helpers pick one-sided values at interval ends. They also scale the stress on a bar by the share
 * of the bar that lies in the compressed zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions
{
    public interface IStressStrainRelations
    {
        double Epsilon_cu { get; }
        double xNeutralAxis { get; set; }
        double EpsilonAtTop { get; set; }
        double GetStressDistribution(double x);
        List<double> GetXValuesWhereStressDistributionChangesFormula();
        IStressStrainRelations Clone();

        public double GetStressDistribution(double x, double xMin, double xMax)
        {
            // At an interval end the value is taken just inside the interval, so a jump exactly at
            // xMin or xMax uses the interval's own side. Any x outside xMin..xMax throws.
            if (x == xMin)
            {
                return GetStressDistributionAfter(x);
            }
            else if (x == xMax)
            {
                return GetStressDistributionBefore(x);
            }
            else if (x > xMin && x < xMax)
            {
                return GetStressDistribution(x);
            }
            else throw new ArgumentException("xValue is out of range");
        }

        public double GetStressDistributionBefore(double x)
        {
            double stressDistribution = GetStressDistribution(x);
            double stressDistributionShifted = GetStressDistribution(x - 0.0000000001);
            // The shifted value is used only when it differs from the exact one after rounding to
            // 5 decimals; for example, 20 at x and 0 just before x gives 0.
            if (Math.Round(stressDistribution, 5) == Math.Round(stressDistributionShifted, 5)) return stressDistribution;
            else return stressDistributionShifted;
        }

        public double GetStressDistributionAfter(double x)
        {
            double stressDistribution = GetStressDistribution(x);
            double stressDistributionShifted = GetStressDistribution(x + 0.0000000001);
            if (Math.Round(stressDistribution, 5) == Math.Round(stressDistributionShifted, 5)) return stressDistribution;
            else return stressDistributionShifted;
        }

        public double GetEpsilonAtX(double x)
        {
            // Example: with EpsilonAtTop 0.0035 and xNeutralAxis 100, x = 50 gives 0.00175 and x =
            // 150 gives -0.00175, so depths below the axis get negative strain.
            var epsilon = EpsilonAtTop - EpsilonAtTop / xNeutralAxis * x;
            return epsilon;
        }

        public double GetXAtEpsilon(double epsilon)
        {
            // Inverse of GetEpsilonAtX: with the same values, epsilon 0.00175 gives x = 50.
            var x = (EpsilonAtTop - epsilon) * xNeutralAxis / EpsilonAtTop;
            return x;
        }

        /// <summary>
        /// Get the concrete stress that is applied to the reinforcement
        /// </summary>
        /// <param name="depth">distance from the compression zone until the middle of the reinforcement</param>
        /// <param name="diameter">diamenter of the reinforcement</param>
        public double GetDisplacedConcreteStress(double depth, double diameter)
        {
            // Stress is read once at the bar centre, clamped to the top fibre, and is not averaged
            // over the bar.
            var stressDistributionAfter = this.GetStressDistributionAfter(Math.Max(depth, 0));
            var radius = diameter / 2;
            // Cover is the part of the bar's span, depth ± radius, that lies within
            // 0..xNeutralAxis. Example: diameter 20, depth 95 and xNeutralAxis 100 give 100 − 85 =
            // 15 and a 0.75 share. A bar wholly below the axis gives a negative cover, which is
            // clamped to 0.
            var cover = Math.Min(depth + radius, this.xNeutralAxis) - Math.Max(depth - radius, 0);

            var coveredPercentage = Math.Max(0, Math.Min(1, cover / diameter));

            return coveredPercentage * stressDistributionAfter;
        }

    }
}
