/*
 * Computes a relative slenderness as the square root of characteristic bending strength over
 * critical bending stress. Both inputs are validated on construction and the result is cached on
 * first read. The LaTeX text can be switched to a fire form, and it is joined to the result for
 * display.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;

public class Eq6_30_Lambda_rel_m
{
    public string Equation { get; } = "Eq. 6.30";
    public string EquationLatexString { get; private set; } = @"\lambda_{m,crit} = \sqrt{ \frac{f_{mk}}{\sigma_{m,crit}}}";

    /// <summary>
    /// Values are stored before the checks, which then read the stored properties; zero, negative
    /// or NaN input throws.
    /// </summary>
    public Eq6_30_Lambda_rel_m(double fmk, double sigma_m_crit)
    {
        this.fmk = fmk;
        Sigma_m_crit = sigma_m_crit;

        if (this.fmk <= 0 || double.IsNaN(this.fmk))
            throw new Exception($"fmk is out of range - {this.fmk}");
        if (Sigma_m_crit <= 0 || double.IsNaN(Sigma_m_crit))
            throw new Exception($"Sigma_m_crit is out of range - {Sigma_m_crit}");
    }

    public double fmk { get; }
    public double Sigma_m_crit { get; }

    private double? _lambda_m_crit = null;
    public double Lambda_m_crit
    {
        get
        {
            // Computed once and cached; for example fmk 24 and Sigma_m_crit 96 give sqrt(0.25) =
            // 0.5.
            _lambda_m_crit ??= Math.Sqrt(fmk / Sigma_m_crit);
            return (double)_lambda_m_crit;
        }
    }

    public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter = null)
    {
        return EquationLatexString + " = " + (unitConverter?.GetDisplayString(Lambda_m_crit, true) ?? Lambda_m_crit.ToString());
    }

    internal void SetEquationLatexStringForFire()
    {
        // Repeat calls leave the text unchanged, since "f_{mk,20}" no longer contains "f_{mk}".
        string str = EquationLatexString.Replace("f_{mk}", "f_{mk,20}");
        EquationLatexString = str;
    }
}
