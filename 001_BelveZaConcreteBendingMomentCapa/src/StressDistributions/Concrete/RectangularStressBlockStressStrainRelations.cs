/*
 * Gives a uniform concrete compressive stress over the reduced depth Lambda times xNeutralAxis and
 * zero elsewhere. The stress level is Eta times fcd, optionally cut by 10 percent. EpsilonAtTop is
 * validated and copied like in the other relations, but the stress here depends only on
 * xNeutralAxis, Lambda, Eta, fcd and the reduction flag.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete
{
    public class RectangularStressBlockStressStrainRelations : IStressStrainRelations
    {
        private double _epsilonAtTop;
        public RectangularStressBlockStressStrainRelations(double fcd, double eta, double lambda, double Epsilon_cu3, bool reduceEtaFcdBy10Percent = false)
        {
            this.fcd = fcd;
            this.Eta = eta;
            this.Lambda = lambda;
            this.Epsilon_cu3 = Epsilon_cu3;
            // Epsilon_cu is set before EpsilonAtTop because the setter validates against it.
            this.Epsilon_cu = Epsilon_cu3;
            this.EpsilonAtTop = Epsilon_cu3;
            this.ReduceEtaFcdBy10Percent = reduceEtaFcdBy10Percent;
        }
        public double fcd { get; }
        public double Eta { get; }
        public double Lambda { get; }
        internal double Epsilon_cu3 { get; }
        public double Epsilon_cu { get; }
        public double xNeutralAxis { get; set; }
        public double EpsilonAtTop
        {
            get => _epsilonAtTop;
            set
            {
                if (value < 0 || value > Epsilon_cu)
                {
                    throw new System.ArgumentOutOfRangeException(nameof(EpsilonAtTop), "EpsilonAtTop must be between 0 and Epsilon_cu.");
                }
                _epsilonAtTop = value;
            }
        }
        public bool ReduceEtaFcdBy10Percent { get; set; }
        public double GetEtaFcd()
        {
            // For example, Eta 1.0 and fcd 20 give 20, or 18 with the reduction flag set.
            if (ReduceEtaFcdBy10Percent)
            {
                return 0.9 * Eta * fcd;
            }
            else
            {
                return Eta * fcd;
            }
        }
        public double GetStressDistribution(double x)
        {
            if (x < 0 || x > Lambda*xNeutralAxis)
                return 0; //Outside of the compression zone
            return GetEtaFcd();
        }

        public List<double> GetXValuesWhereStressDistributionChangesFormula()
        {
            // The single breakpoint is the block's lower edge; with Lambda 0.8 and xNeutralAxis
            // 100 it lies at 80.
            return [Lambda * xNeutralAxis];
        }

        public IStressStrainRelations Clone()
        {
            // The reduction flag goes through the constructor. The initializer restores
            // xNeutralAxis and EpsilonAtTop, which the constructor would otherwise leave at 0 and
            // Epsilon_cu3.
            return new RectangularStressBlockStressStrainRelations(fcd, Eta, Lambda, Epsilon_cu3, ReduceEtaFcdBy10Percent)
            {
                xNeutralAxis = this.xNeutralAxis,
                EpsilonAtTop = this.EpsilonAtTop
            };
        }
    }
}
