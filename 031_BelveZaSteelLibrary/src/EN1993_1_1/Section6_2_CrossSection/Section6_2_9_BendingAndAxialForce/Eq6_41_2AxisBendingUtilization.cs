/*
 * Evaluates the two-axis bending interaction of Eq. 6.41 as the sum of two moment ratios, each
 * raised to its own exponent. The static GetAlpha and GetBeta pick those exponents from the
 * concrete section type and n. The caller passes the exponents into the constructor, which
 * computes the utilization and its display text at once.
 */
using BelveZa.Steel.Library.Helpers;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce
{
    public class Eq6_41_2AxisBendingUtilization: IEq_BendingAndAxialForceUtiliation
    {
        /// <summary>
        /// Alpha is 2 for I-sections and circular hollow sections and depends on n for rectangular
        /// and square hollow sections. It is 1 for every other type, including any type not listed.
        /// </summary>
        internal static double GetAlpha(ISection section, double n)
        {
            switch (section)
            {
                case WeldedISection:
                case ParallelFlangeISection:
                case TaperedFlangeISection:
                case WeldedSinglySymmetricISection:
                    return 2.0;
                case HotRolledCircularHollowSection:
                    return 2.0;
                case WeldedRectangularHollowSection:
                case WeldedSquareHollowSection:
                case HotRolledRectangularHollowSection:
                case HotRolledSquareHollowSection:
                case ColdFormedRectangularHollowSection:
                case ColdFormedSquareHollowSection:
                    // Above n = 0.8 the exponent is fixed at 6; otherwise 1.66 / (1 − 1.13 n²)
                    // applies, capped at 6. For example n = 0.5 gives 1.66 / 0.7175 ≈ 2.31, and n
                    // = 0 gives 1.66.
                    if (n > 0.8) return 6.0;
                    double a = 1.66 / (1 - 1.13 * Math.Pow(n, 2));
                    a = Math.Min(a, 6.0);
                    return a;
                case HotRolledEqualLegAngle:
                case HotRolledParallelFlangeChannel:
                case TaperedFlangeChannel:
                case WeldedChannel:
                case ColdFormedParallelFlangeChannel:
                case RoundBar:
                case FlatBar:
                    return 1.0;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// For I-sections beta is 5n but never below 1: n = 0.3 gives 1.5, and n = 0.1 gives 0.5,
        /// which is raised to 1. Every other section reuses alpha, so both exponents match.
        /// </summary>
        internal static double GetBeta(ISection section, double n)
        {
            switch (section)
            {
                case WeldedISection:
                case ParallelFlangeISection:
                case TaperedFlangeISection:
                case WeldedSinglySymmetricISection:
                    double a = 5.0 * n;
                    a = Math.Max(a, 1.0);
                    return a;
                default:
                    return GetAlpha(section, n);
            }
        }

        public string EquationLatexString { get; } = @"\left[ \frac{M_{y,Ed}}{M_{N,y,Rd}}\right ]^\alpha +\left[ \frac{M_{z,Ed}}{M_{N,z,Rd}}\right ]^\beta";
        public string EquationNo { get; } = "Eq. 6.41";

        internal Eq6_41_2AxisBendingUtilization(double MyEd, double MNyRd, double alpha, double MzEd, double MNzRd, double beta)
        {
            this.MyEd = MyEd;
            this.MNyRd = MNyRd;
            Alpha = alpha;
            this.MzEd = MzEd;
            this.MNzRd = MNzRd;
            Beta = beta;

            Utilization = GetUtilization();
            UtilizationString = getUtilizationString();
        }

        public double MyEd { get; }
        public double MNyRd { get; }
        public double Alpha { get; }
        public double MzEd { get; }
        public double MNzRd { get; }
        public double Beta { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }

        public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter = null)
        {
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        private double GetUtilization()
        {
            // Moments enter as magnitudes. Example: MyEd = 100, MNyRd = 200, α = 2 gives 0.25;
            // MzEd = −30, MNzRd = 60, β = 1 gives 0.5; utilization 0.75.
            double u = Math.Pow(Math.Abs(MyEd) / MNyRd, Alpha) +
                       Math.Pow(Math.Abs(MzEd) / MNzRd, Beta);
            return u;
        }

        private string getUtilizationString()
        {
            if (!double.IsNaN(Utilization))
            {
                double roundedU = Math.Round(Utilization, 2);
                return $"{roundedU} ≤ 1.00";
            }
            else
            {
                return "";
            }
        }
    }
}
