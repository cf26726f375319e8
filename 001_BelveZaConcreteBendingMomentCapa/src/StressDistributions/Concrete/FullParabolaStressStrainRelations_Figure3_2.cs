/*
 * Models concrete compressive stress over the compression zone with the full-parabola relation,
 * turning the strain at a depth x into a stress. Callers set xNeutralAxis and EpsilonAtTop, and
 * the strain at each depth comes from the interface's GetEpsilonAtX. The shape constant k and its
 * k - 2 companion are fixed once in the constructor from fcm, Ecm and Epsilon_c1.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete
{
public class FullParabolaStressStrainRelations_Figure3_2 : IStressStrainRelations
    {
        private double _epsilonAtTop;
        private double _k;
        private double _kMinus2;
        public FullParabolaStressStrainRelations_Figure3_2(double fcm, double Ecm, double Epsilon_c1, double Epsilon_cu1)
        {
            this.fcm = fcm;
            this.Ecm = Ecm;
            this.Epsilon_c1 = Epsilon_c1;
            this.Epsilon_cu1 = Epsilon_cu1;
            // Epsilon_cu must be assigned before EpsilonAtTop, because the setter checks against
            // it. Otherwise the setter would still see 0 and reject any positive strain.
            this.Epsilon_cu = Epsilon_cu1;
            this.EpsilonAtTop = Epsilon_cu1; // Initialize using the validated setter
            _k = 1.05 * Ecm * Epsilon_c1 / fcm;
            _kMinus2 = _k - 2;
        }
        internal double fcm { get; }
        public double Ecm { get; }
        internal double Epsilon_c1 { get; }
        internal double Epsilon_cu1 { get; }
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
        public double GetStressDistribution(double x)
        {
            if (x < 0 || x > xNeutralAxis)
                return 0; //Outside of the compression zone
            // The cast is needed to reach GetEpsilonAtX, which this class does not define itself.
            double epsilonAtX = ((IStressStrainRelations)this).GetEpsilonAtX(x);
            double strain = epsilonAtX/Epsilon_c1;
            // With r as the strain divided by Epsilon_c1, stress is fcm times (k r - r squared) /
            // (1 + (k - 2) r). For example, r = 0 gives 0, and r = 1 gives (k - 1)/(k - 1) times
            // fcm, the peak value fcm.
            double stress = (_k * strain - strain*strain) / (1 + _kMinus2 * strain) * fcm; // Full parabola diagram showed in Figure 3.2 in Eurocode
            return stress;
        }

        public List<double> GetXValuesWhereStressDistributionChangesFormula()
        {
            return [xNeutralAxis];
        }

        /// <summary>
        /// The constructor resets EpsilonAtTop to Epsilon_cu1, so the initializer copies the
        /// current state back. The setter accepts that value because both objects share the same
        /// Epsilon_cu.
        /// </summary>
        public IStressStrainRelations Clone()
        {
            return new FullParabolaStressStrainRelations_Figure3_2(fcm, Ecm, Epsilon_c1, Epsilon_cu1)
            {
                xNeutralAxis = this.xNeutralAxis,
                EpsilonAtTop = this.EpsilonAtTop
            };
        }
    }
}
