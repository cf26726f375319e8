/*
 * Computes the fire design strength with both kh and kl multiplied in, each required to be
 * positive and not NaN, and reads its characteristic strength label from the LaTeX equation text.
 */
using System.Text.RegularExpressions;

namespace BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

public class Eq2_1_DesignStrength_kh_kl : Eq2_1_DesignStrength
{
    public Eq2_1_DesignStrength_kh_kl(double gammaMfi, double kModfi, double f20, double kh, double kl) : base(gammaMfi, kModfi, f20)
    {
        this.kh = kh;
        if (this.kh <= 0 || Double.IsNaN(this.kh))
            throw new Exception("kh is out of range - " + this.kh);
        this.kl = kl;
        if (this.kl <= 0 || Double.IsNaN(this.kl))
            throw new Exception("kl is out of range - " + this.kl);
    }

    public override string EquationLatexString { get; private protected set; } = "f_{d,fi} = k_{mod,fi} \\cdot \\frac{k_h \\cdot k_l \\cdot f_{20}}{\\gamma_{M,fi}}";
    public double kh { get; }
    public double kl { get; }

    public override string CharacteristicStrengthDescription
    {
        get
        {
            // Captures the numerator term after both factors; on the default equation the capture
            // is f_{20}, and a string without this numerator makes the getter return f_{20}.
            string regexPattern = @"\\frac\{k_h \\cdot k_l \\cdot (.*?)\}\{\\gamma";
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
        // Example: kModfi 0.8, kh 1.1, kl 1.05, f20 30 and GammaMfi 1.0 give 0.8 × 1.1 × 1.05 × 30
        // = 27.72.
        fdfi = kModfi * kh * kl * f20 / GammaMfi;
    }
}
