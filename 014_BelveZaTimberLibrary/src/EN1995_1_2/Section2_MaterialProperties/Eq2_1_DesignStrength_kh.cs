/*
 * Computes the fire design strength as kModfi times kh times f20 divided by GammaMfi, and reports
 * the strength term read back out of its own LaTeX equation text.
 */
using System.Text.RegularExpressions;

namespace BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

public class Eq2_1_DesignStrength_kh : Eq2_1_DesignStrength
{
    public Eq2_1_DesignStrength_kh(double gammaMfi, double kModfi, double f20, double kh) : base(gammaMfi, kModfi, f20)
    {
        this.kh = kh;
        if (this.kh <= 0 || Double.IsNaN(this.kh))
            throw new Exception("kh is out of range - " + this.kh);

    }

    public override string EquationLatexString { get; private protected set; } = "f_{d,fi} = k_{mod,fi} \\cdot \\frac{k_h \\cdot f_{20}}{\\gamma_{M,fi}}";
    public double kh { get; }

    public override string CharacteristicStrengthDescription
    {
        get
        {
            // The lazy group captures the text between "k_h \cdot " and the closing brace of the
            // fraction's numerator; on the default equation that gives f_{20}, and text the
            // pattern cannot find falls back to f_{20}.
            string regexPattern = @"\\frac\{k_h \\cdot (.*?)\}\{\\gamma";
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
        // Example: kModfi 1.0, kh 1.1, f20 30 and GammaMfi 1.0 give fdfi 33.
        fdfi = kModfi * kh * f20 / GammaMfi;
    }
}
