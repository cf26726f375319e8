/*
 * Computes the fire design strength with kh and km_alpha multiplied in, both checked to be
 * positive and not NaN, and reports a characteristic strength label taken from the LaTeX text.
 */
using System.Text.RegularExpressions;

namespace BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

public class Eq2_1_DesignStrength_kh_kmAlpha : Eq2_1_DesignStrength
{
    public Eq2_1_DesignStrength_kh_kmAlpha(double gammaMfi, double kModfi, double f20, double kh, double km_alpha) : base(gammaMfi, kModfi, f20)
    {
        this.kh = kh;
        if (this.kh <= 0 || Double.IsNaN(this.kh))
            throw new Exception("kh is out of range - " + this.kh);
        this.km_alpha = km_alpha;
        if (this.km_alpha <= 0 || Double.IsNaN(this.km_alpha))
            throw new Exception("km_alpha is out of range - " + this.km_alpha);
    }

    public override string EquationLatexString { get; private protected set; } = "f_{d,fi} = k_{mod,fi} \\cdot \\frac{k_h \\cdot k_{m,\\alpha} \\cdot f_{20}}{\\gamma_{M,fi}}";
    public double kh { get; }
    public double km_alpha { get; }

    public override string CharacteristicStrengthDescription
    {
        get
        {
            // Searches EquationLatexString for the numerator term after the two factors; when the
            // pattern finds no match the getter returns f_{20}.
            string regexPattern = @"\\frac\{k_h \\cdot k_{m, \\alpha} \\cdot (.*?)\}\{\\gamma";
            Regex rgx = new Regex(regexPattern);
            Match match = rgx.Match(EquationLatexString);
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            return "f_{20}";
        }
    }

    protected override void Calculate()
    {
        // Example: kModfi 1.0, kh 1.2, km_alpha 0.9, f20 25 and GammaMfi 1.0 give 1.2 × 0.9 × 25 =
        // 27.
        fdfi = kModfi * kh * km_alpha * f20 / GammaMfi;
    }
}
