/*
 * Gives reinforcement stress from depth with a symmetric elastic, perfectly plastic law: linear up
 * to ±Epsilon_y, then held at ±fyd. Strain comes from the shared linear profile through
 * EpsilonAtTop and xNeutralAxis, and no range of x is excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Reinforcement
{
    // Defintion of Figure(3.8) from EN1992-1-1-Section_3-2-7 with Method B: horizontal top branch[SectionDesigner Manual 1]
    public class HorizontalTopBranch_Figure3_8_MethodB : IStressStrainRelations
    {
        /// <summary>
        /// Infinite, so this law sets no ultimate strain limit; EpsilonAtTop has no range check
        /// here either.
        /// </summary>
        public double Epsilon_cu { get; } = double.PositiveInfinity;

        public HorizontalTopBranch_Figure3_8_MethodB(double fyd, double Epsilon_y)
        {
            this.fyd = fyd;
            this.Epsilon_y = Epsilon_y;
        }

        internal double fyd { get; }
        internal double Epsilon_y { get; }

        public double xNeutralAxis { get; set; }

        public double EpsilonAtTop { get; set; }

        public double GetStressDistribution(double x)
        {
            var epsilon = ((IStressStrainRelations)this).GetEpsilonAtX(x);
            var stressDistribution = 0d;
            if (epsilon <= -Epsilon_y)
            {
                stressDistribution = -fyd;
            }
            else if (epsilon >= Epsilon_y)
            {
                stressDistribution = fyd;
            }
            else
            {
                // Example: fyd 435, Epsilon_y 0.002175 and strain 0.001 give a stress of 200.
                stressDistribution = fyd * epsilon / Epsilon_y;
            }
            return stressDistribution;
        }

        public List<double> GetXValuesWhereStressDistributionChangesFormula()
        {
            // Callers must not ask this law for breakpoints; it always throws.
            throw new NotSupportedException();
        }

        public IStressStrainRelations Clone()
        {
            return new HorizontalTopBranch_Figure3_8_MethodB(this.fyd, this.Epsilon_y) { xNeutralAxis = this.xNeutralAxis, EpsilonAtTop = this.EpsilonAtTop };
        }
    }
}
