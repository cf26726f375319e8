/*
 * Computes the distribution coefficient ζ = 1 − β·(σsr / σs)² with β = 0.5, using the magnitudes
 * of both stresses.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection
{
    public class Eq7_19_DistributionCoefficient
    {
        public string EquationNo { get; } = "Eq. 7.19";
        internal Eq7_19_DistributionCoefficient(double sigma_s, double sigma_sr)
        {
            Sigma_s = sigma_s;
            Sigma_sr = sigma_sr;
            Beta = 0.5;

            Zeta = GetZeta();
        }

        public double Beta { get; }
        public bool ShortTermLoading { get; }
        public bool SustainedRepeatedLoading { get; }
        public double Sigma_s { get; }
        public double Sigma_sr { get; }
        public double Zeta { get; }

        private double GetZeta()
        {
            // A zero steel stress, or a cracking stress above the steel stress, gives ζ = 0; σsr =
            // 100 and σs = 200 give 1 − 0.5·0.25 = 0.875.
            if (Sigma_s == 0 || (Math.Abs(Sigma_sr) / Math.Abs(Sigma_s) > 1))
            {
                return 0;
            }
            return 1 - Beta * Math.Pow((Math.Abs(Sigma_sr) / Math.Abs(Sigma_s)), 2);
        }
    }
}
