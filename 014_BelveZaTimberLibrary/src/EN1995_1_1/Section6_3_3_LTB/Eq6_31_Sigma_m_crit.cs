/*
 * Computes a critical bending stress as critical moment divided by elastic section modulus. Zero,
 * negative or NaN inputs are rejected on construction, and the quotient is cached on first read.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;


public class Eq6_31_Sigma_m_crit
{
    public string Equation { get; } = "Eq. 6.31";
    public string EquationLatexString { get; } = @"\sigma_{m,crit} = \frac{M_{y,crit}}{W_{el,y}}";

    public Eq6_31_Sigma_m_crit(double My_crit, double Wy)
    {
        this.My_crit = My_crit;
        this.Wy = Wy;

        if (this.My_crit <= 0 || double.IsNaN(this.My_crit))
            throw new Exception($"My_crit is out of range - {this.My_crit}");
        if (this.Wy <= 0 || double.IsNaN(this.Wy))
            throw new Exception($"Wy is out of range - {this.Wy}");
    }

    public double My_crit { get; }
    public double Wy { get; }

    private double? _sigma_m_crit = null;
    public double Sigma_m_crit
    {
        get
        {
            // Computed once on first access; for example My_crit 12,000,000 and Wy 1,000,000 give
            // 12.
            _sigma_m_crit ??= My_crit / Wy;
            return (double)_sigma_m_crit;
        }
    }

    public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Stress> unitConverter = null)
    {
        // Without a converter the raw double is shown.
        return EquationLatexString + " = " + (unitConverter?.GetDisplayString(Sigma_m_crit, true) ?? Sigma_m_crit.ToString());
    }
}
