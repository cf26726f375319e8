/*
 * Gives the concrete compressive stress for a fire-situation law. Strain varies linearly with
 * depth as in the other laws. A rational curve rises to fcTheta at Epsilon_c1Theta, and a straight
 * line then falls to zero at Epsilon_cu1Theta. Stress can also be read directly from a strain, and
 * GetGraphForExcel tabulates the curve as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete
{
    // Defintion of Figure(3.1) from CEN_TC250_H_n1_Eurocode-FR-EN_1992-1-2-Section_3-5-1
    public class FullParabolaStressStrainRelationsFire_Figure3_1 : IStressStrainRelations
    {
        private double _epsilonAtTop;

        public FullParabolaStressStrainRelationsFire_Figure3_1(double fcTheta, double Epsilon_c1Theta, double Epsilon_cu1Theta)
        {
            this.fcTheta = fcTheta;
            this.Epsilon_c1Theta = Epsilon_c1Theta;
            this.Epsilon_cu1Theta = Epsilon_cu1Theta;
            this.Epsilon_cu = Epsilon_cu1Theta;
            // Epsilon_cu is set before EpsilonAtTop because the setter validates against it.
            this.EpsilonAtTop = Epsilon_cu1Theta;
        }
        internal double fcTheta { get; }
        internal double Epsilon_c1Theta { get; }
        internal double Epsilon_cu1Theta { get; }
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
                if (value < 0 || value > Epsilon_cu)
                {
                    throw new ArgumentOutOfRangeException(nameof(EpsilonAtTop), "EpsilonAtTop must be between 0 and Epsilon_cu.");
                }
                this._epsilonAtTop = value;
            }
        }

        public double GetStressDistribution(double x)
        {
            // Outside the compressed depth 0..xNeutralAxis the stress is zero.
            if (x < 0 || x > xNeutralAxis) return 0;
            var epsilon = ((IStressStrainRelations)this).GetEpsilonAtX(x);
            var stressDistribution = this.GetStressDistributionFromEpsilon(epsilon);
            return stressDistribution;
        }

        public double GetStressDistributionFromEpsilon(double epsilon)
        {
            // Strains below zero or beyond Epsilon_cu1Theta give zero stress.
            if (epsilon < 0 || epsilon > Epsilon_cu1Theta) return 0;
            var stressDistribution = 0d;

            if (epsilon <= Epsilon_c1Theta)
            {
                var factor = epsilon / Epsilon_c1Theta;
                // At epsilon = Epsilon_c1Theta the factor is 1 and the result is 3 *
                // Epsilon_c1Theta * fcTheta / (Epsilon_c1Theta * 3) = fcTheta. At half that strain
                // it is 1.5 / 2.125, about 0.706 of fcTheta.
                stressDistribution = 3 * epsilon * fcTheta / (Epsilon_c1Theta * (2 + Math.Pow(factor, 3)));
            }
            else
            {
                // Linear drop from fcTheta at Epsilon_c1Theta, through half of fcTheta midway, to
                // zero at Epsilon_cu1Theta.
                stressDistribution = fcTheta * (1 - (epsilon - Epsilon_c1Theta) / (Epsilon_cu1Theta - Epsilon_c1Theta));
            }
            return stressDistribution;
        }
        public List<double> GetXValuesWhereStressDistributionChangesFormula()
        {
            // Only the neutral axis depth is returned.
            return new List<double>() { this.xNeutralAxis };
        }
        public string GetGraphForExcel()
        {
            var result = "";
            // Writes one tab-separated strain and stress line, ending in a newline, for each
            // 0.0001 step of strain starting from zero.
            for (double epsilon = 0; epsilon <= Epsilon_cu1Theta; epsilon += 0.0001)
            {
                var stressDistribution = this.GetStressDistributionFromEpsilon(epsilon);
                result += $"{epsilon}\t{stressDistribution}\n";
            }
            return result;
        }

        public IStressStrainRelations Clone()
        {
            return new FullParabolaStressStrainRelationsFire_Figure3_1(this.fcTheta, this.Epsilon_c1Theta, this.Epsilon_cu1Theta) { xNeutralAxis = this.xNeutralAxis, EpsilonAtTop = this.EpsilonAtTop };
        }
    }
}
