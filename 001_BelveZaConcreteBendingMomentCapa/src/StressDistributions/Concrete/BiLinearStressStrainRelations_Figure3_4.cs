/*
 * Gives the concrete compressive stress at depth x below the top fibre for a bilinear law. Strain
 * falls linearly from EpsilonAtTop at x = 0 to zero at the neutral axis. Stress rises in
 * proportion to strain up to Epsilon_c3 and stays at fcd up to Epsilon_cu3. The depth and top
 * strain are set on the object between calls, and Clone carries both over.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete
{
    // Defintion of Figure(3.4) from CEN_TC250_H_n1_Eurocode-EN_1992-1-1-Section_3-1-7  page(30-31)
    public class BiLinearStressStrainRelations_Figure3_4 : IStressStrainRelations
    {
        private double _epsilonAtTop;

        public BiLinearStressStrainRelations_Figure3_4(double fcd, double Epsilon_c3, double Epsilon_cu3)
        {
            this.fcd = fcd;
            this.Epsilon_c3 = Epsilon_c3;
            this.Epsilon_cu3 = Epsilon_cu3;
            this.Epsilon_cu = Epsilon_cu3;
            // Epsilon_cu must be assigned first because the EpsilonAtTop setter checks against it.
            this.EpsilonAtTop = Epsilon_cu3;
        }
        internal double fcd { get; }
        internal double Epsilon_c3 { get; }
        internal double Epsilon_cu3 { get; }

        public double Epsilon_cu { get; }

        public double xNeutralAxis { get; set; }
        public double EpsilonAtTop
        {
            get
            {
                return this._epsilonAtTop;
            }
            set
            {
                // Holding the top strain within 0..Epsilon_cu means the strain at any x in
                // 0..xNeutralAxis never exceeds Epsilon_cu3, so the zero-stress fallback below is
                // not reached in that range.
                if (value < 0 || value > Epsilon_cu)
                {
                    throw new ArgumentOutOfRangeException(nameof(EpsilonAtTop), "EpsilonAtTop must be between 0 and Epsilon_cu.");
                }
                this._epsilonAtTop = value;
            }
        }

        public double GetStressDistribution(double x)
        {
            // Example: fcd 20, Epsilon_c3 0.00175, EpsilonAtTop 0.0035 and xNeutralAxis 100. At x
            // = 75 the strain is 0.000875 and the stress 10; at x = 25 the strain is 0.002625 and
            // the stress 20.
            if (x < 0 || x > xNeutralAxis) return 0;
            var epsilon = ((IStressStrainRelations)this).GetEpsilonAtX(x);
            var stressDistribution = 0d;
            if (epsilon <= Epsilon_c3)
            {
                stressDistribution = fcd * epsilon / Epsilon_c3;
            }
            else if (epsilon <= Epsilon_cu3)
            {
                stressDistribution = fcd;
            }
            return stressDistribution;
        }
        public List<double> GetXValuesWhereStressDistributionChangesFormula()
        {
            // The second point is the depth where strain equals Epsilon_c3, which is 50 in the
            // example above. If EpsilonAtTop is below Epsilon_c3 this depth is negative and sorts
            // first.
            var result = new List<double>() { this.xNeutralAxis };
            var xValue = ((IStressStrainRelations)this).GetXAtEpsilon(Epsilon_c3);
            result.Add(xValue);
            result.Sort();
            return result;
        }

        public IStressStrainRelations Clone()
        {
            // The initializer runs after the constructor, so the copied EpsilonAtTop is validated
            // against the clone's Epsilon_cu.
            return new BiLinearStressStrainRelations_Figure3_4(this.fcd, this.Epsilon_c3, this.Epsilon_cu3) { xNeutralAxis = this.xNeutralAxis, EpsilonAtTop = this.EpsilonAtTop };
        }
    }
}
