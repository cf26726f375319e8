/*
 * Checks one combined utilization for a member under axial force and bending about both axes in
 * fire, using the sum shown in EquationLatexString. The constructor stores the inputs and refuses
 * NaN everywhere. It also refuses non-positive values for every factor that ends up in a
 * denominator, and clamps negative ky and kz to zero. It then computes Utilization and its display
 * string in that order, so every result is fixed once the object exists.
 * GetEquationLatexStringWithResults appends the stored utilization, formatted by
 * DisplayStringHelpers, to the LaTeX text.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_5_BendingAndAxialCompression
{
    public class Eq4_21a
    {
        /// <summary>
        /// Built from the three static term strings at the bottom of the class, which render the
        /// axial term plus the two moment terms.
        /// </summary>
        public string EquationLatexString { get; } = $"{LatexStringNfiEd} + {LatexStringMyfiEd} + {LatexStringMzfiEd}";
        public string EquationNo { get; } = "Eq. 4.21a";

        public Eq4_21a(double nfiEd, double chiMinFi, double a, double ky, double myfiEd, double wply, double kz, double mzfiEd, double wplz, double kyTheta, double fy, double gammaMfi)
        {
            NfiEd = nfiEd;
            ChiMinFi = chiMinFi;
            A = a;
            this.ky = ky;
            MyfiEd = myfiEd;
            Wply = wply;
            this.kz = kz;
            MzfiEd = mzfiEd;
            Wplz = wplz;
            this.kyTheta = kyTheta;
            this.fy = fy;
            GammaMfi = gammaMfi;

            // Actions and interaction factors may be zero or negative, so for them only NaN is
            // refused.
            if (double.IsNaN(NfiEd))
                throw new ArgumentException($"NfiEd value out of range - {NfiEd}");
            if (double.IsNaN(MyfiEd))
                throw new ArgumentException($"MyfiEd value out of range - {MyfiEd}");
            if (double.IsNaN(MzfiEd))
                throw new ArgumentException($"MzfiEd value out of range - {MzfiEd}");
            // Each of these values multiplies into a denominator in GetUtilization, so zero or a
            // negative value is refused rather than giving an infinite or sign-flipped term.
            if (ChiMinFi <= 0 || double.IsNaN(ChiMinFi))
                throw new ArgumentException($"ChiMinFi value out of range - {ChiMinFi}");
            if (A <= 0 || double.IsNaN(A))
                throw new ArgumentException($"A value out of range - {A}");
            if (Wply <= 0 || double.IsNaN(Wply))
                throw new ArgumentException($"Wply value out of range - {Wply}");
            if (Wplz <= 0 || double.IsNaN(Wplz))
                throw new ArgumentException($"Wplz value out of range - {Wplz}");
            if (double.IsNaN(this.ky))
                throw new ArgumentException($"ky value out of range - {this.ky}");
            if (double.IsNaN(this.kz))
                throw new ArgumentException($"kz value out of range - {this.kz}");
            if (this.kyTheta <= 0 || double.IsNaN(this.kyTheta))
                throw new ArgumentException($"kyTheta value out of range - {this.kyTheta}");
            if (GammaMfi <= 0 || double.IsNaN(GammaMfi))
                throw new ArgumentException($"GammaMfi value out of range - {GammaMfi}");
            if (this.fy <= 0 || double.IsNaN(this.fy))
                throw new ArgumentException($"fy value out of range - {this.fy}");

            // Clamping happens after validation and before GetUtilization, so a negative
            // interaction factor drops its moment term instead of reducing the total.
            if (this.ky < 0)
                this.ky = 0;

            if (this.kz < 0)
                this.kz = 0;

            // Must run after the clamps above, and UtilizationString reads Utilization, so these
            // two lines keep this order.
            Utilization = GetUtilization();
            UtilizationString = GetUtilizationString();
        }

        public double NfiEd { get; }
        public double ChiMinFi { get; }
        public double A { get; }
        public double ky { get; }
        public double MyfiEd { get; }
        public double Wply { get; }
        public double kz { get; }
        public double MzfiEd { get; }
        public double Wplz { get; }
        public double kyTheta { get; }
        public double fy { get; }
        public double GammaMfi { get; }
        public double Utilization { get; }
        public string UtilizationString { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        private double GetUtilization()
        {
            // Each resistance scales a section capacity by kyTheta and fy / GammaMfi. For example,
            // ChiMinFi 0.5, A 2, kyTheta 0.5, fy 200 and GammaMfi 1 give denominatorA 100, and
            // Wply 1 gives denominatorWy 100.
            double denominatorA = ChiMinFi * A * kyTheta * fy / GammaMfi;
            double denominatorWy = Wply * kyTheta * fy / GammaMfi;
            double denominatorWz = Wplz * kyTheta * fy / GammaMfi;

            // Absolute values make negative actions count like positive ones. Continuing the
            // example, NfiEd 50, ky 1 and MyfiEd -20 with MzfiEd 0 give 0.5 + 0.2 + 0 = 0.7.
            return Math.Abs(NfiEd / denominatorA) + ky * Math.Abs(MyfiEd) / denominatorWy + kz * Math.Abs(MzfiEd) / denominatorWz;
        }

        private string GetUtilizationString()
        {
            // A NaN utilization yields an empty string instead of a comparison.
            if (!double.IsNaN(Utilization))
            {
                double roundUtilization = Math.Round(Utilization, 2);

                // Rounded to two places, so 0.6666 becomes 0.67 before formatting; the limit text
                // is fixed and does not depend on whether the value passes.
                return $"{roundUtilization} ≤ 1.00";
            }
            else
            {
                return "";
            }
        }

        static string LatexStringNfiEd { get; } = "\\frac{N_{fi,Ed}}{\\chi_{min,fi} \\cdot A \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
        static string LatexStringMyfiEd { get; } = "k_{y} \\cdot \\frac{M_{y,fi,Ed}}{W_{pl,y} \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
        /// <summary>
        /// The z term shows the same k_{y,\theta} reduction that GetUtilization applies in
        /// denominatorWz.
        /// </summary>
        static string LatexStringMzfiEd { get; } = "k_{z} \\cdot \\frac{M_{z,fi,Ed}}{W_{pl,z} \\cdot k_{y,\\theta} \\cdot \\frac{f_y}{\\gamma_{M,fi}}}";
    }
}
