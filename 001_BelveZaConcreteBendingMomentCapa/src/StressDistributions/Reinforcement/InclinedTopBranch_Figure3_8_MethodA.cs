/*
 * Gives reinforcement stress from depth with a law that is elastic up to Epsilon_y and flat at fyd
 * for positive strain. Beyond -Epsilon_y on the negative side it follows a line that reaches k
 * times fyd at Epsilon_uk. Past -Epsilon_ud the negative stress returns to -fyd. Strain comes from
 * the shared linear profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Reinforcement
{
    // Defintion of Figure(3.8) from Section_3-2-7 with Method A: inclined top branch[SectionDesigner Manual 1]
    public class InclinedTopBranch_Figure3_8_MethodA : IStressStrainRelations
    {
        public InclinedTopBranch_Figure3_8_MethodA(double fyd, double Epsilon_y, double Epsilon_uk, double Epsilon_ud, double k)
        {
            this.fyd = fyd;
            this.Epsilon_y = Epsilon_y;
            this.Epsilon_uk = Epsilon_uk;
            this.Epsilon_ud = Epsilon_ud;
            this.k = k;
            // Epsilon_ud serves as Epsilon_cu; EpsilonAtTop is not range-checked.
            this.Epsilon_cu = Epsilon_ud;
        }

        internal double fyd { get; }
        internal double Epsilon_y { get; }
        public double Epsilon_uk { get; }
        public double Epsilon_ud { get; }
        public double k { get; }
        public double Epsilon_cu { get; }
        public double xNeutralAxis { get; set; }

        public double EpsilonAtTop { get; set; }

        public double GetStressDistribution(double x)
        {
            // Negative depths, above the top fibre, give zero stress.
            if (x < 0) return 0;
            var epsilon = ((IStressStrainRelations)this).GetEpsilonAtX(x);

            var stressDistribution = 0d;

            if (epsilon >= Epsilon_y)
            {
                stressDistribution = fyd;
            }
            else if (epsilon < -Epsilon_y)
            {
                if (epsilon < -Epsilon_ud)
                {
                    stressDistribution = -fyd;
                }
                else
                {
                    // Example: fyd 400, Epsilon_y 0.002, Epsilon_uk 0.05, k 1.08 and strain
                    // -0.026. The slope is 32 / 0.048 ≈ 666.7, times 0.024 gives 16, so the stress
                    // is -416.
                    var dividend1 = Epsilon_uk - Epsilon_y;
                    var dividend2 = fyd * (k - 1);
                    var dividend = dividend2 / dividend1;

                    var divisor = -epsilon - Epsilon_y;
                    var divisionResult = dividend * divisor;
                    stressDistribution = -1 * (fyd + divisionResult);
                }
            }
            else
            {
                stressDistribution = fyd * epsilon / Epsilon_y;
            }
            return stressDistribution;

        }

        public List<double> GetXValuesWhereStressDistributionChangesFormula()
        {
            // This law gives no breakpoints, and callers must not ask for them.
            throw new NotSupportedException();
        }

        public IStressStrainRelations Clone()
        {
            return new InclinedTopBranch_Figure3_8_MethodA(this.fyd, this.Epsilon_y, this.Epsilon_uk, this.Epsilon_ud, this.k) { xNeutralAxis = this.xNeutralAxis, EpsilonAtTop = this.EpsilonAtTop };
        }
    }
}
