using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;

/// <summary>
/// NA.60
/// </summary>
public class EqNA60_LTBAndBucklingUtilization : Eq_UtilizationBase
{
    #region Properties
    /// <summary>
    /// Equation string. <br /> <br />
    /// This is usefull for sorting when used in a list. 
    /// </summary>
    public string Equation { get; } = "DIN EN1995-1-1/NA 2013-08 NA.60";

    /// <summary>
    /// The Latex string for the equation.
    /// </summary>
    public override string EquationLatexString { get; private protected set; } = @"\frac{\sigma_{c,0,d}}{k_{c,z} \cdot f_{c,0,d}} +
                                                                \frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,y,d}} +
                                                                \left ( \frac{\sigma_{m,z,d}}{f_{m,z,d}} \right)^2";
    #endregion

    #region Input properties
    /// <summary>
    /// Bending stress in the direction of the strong axis.
    /// </summary>
    public double sigma_myd { get; }

    /// <summary>
    /// k critical.
    /// </summary>
    public double kCrit { get; }

    /// <summary>
    /// Design value of bending strength in the direction of the strong axis.
    /// </summary>
    public double fmyd { get; }

    /// <summary>
    /// Compression stress in the direction of the timber grain.
    /// </summary>
    public double sigma_c0d { get; }

    /// <summary>
    /// k_c,z
    /// </summary>
    public double kcz { get; }

    /// <summary>
    /// Design value of compression strength in the direction of the timber grain.
    /// </summary>
    public double fc0d { get; }

    /// <summary>
    /// Bending stress in the direction of the weak axis.
    /// </summary>
    public double sigma_mzd { get; }

    /// <summary>
    /// Design value of bending strength in the direction of the weak axis.
    /// </summary>
    public double fmzd { get; }
    #endregion

    #region Ctor
    /// <summary>
    /// Constructor for check according to EN NAT.60 in section 6.3.3 Beams subjected to combined lateral torsional buckling and bending <br />
    /// </summary>
    public EqNA60_LTBAndBucklingUtilization(double sigma_myd, double kCrit, double fmyd, double sigma_c0d, double kcz, double fc0d, double sigma_mzd, double fmzd)
    {
        this.sigma_myd = sigma_myd;
        this.kCrit = kCrit;
        this.fmyd = fmyd;
        this.sigma_c0d = sigma_c0d;
        this.kcz = kcz;
        this.fc0d = fc0d;
        this.sigma_mzd = sigma_mzd;
        this.fmzd = fmzd;

        // The three stresses are only checked for NaN. Zero stress is valid and drops its term.
        if (double.IsNaN(this.sigma_myd)) throw new Exception($"sigma_myd is out of range - {this.sigma_myd}");
        // kCrit, fmyd, kcz, fc0d and fmzd are all divisors and must be strictly positive.
        if (this.kCrit <= 0 || double.IsNaN(this.kCrit)) throw new Exception($"kCrit is out of range - {this.kCrit}");
        if (this.fmyd <= 0 || double.IsNaN(this.fmyd)) throw new Exception($"fmyd is out of range - {this.fmyd}");
        if (double.IsNaN(this.sigma_c0d)) throw new Exception($"sigma_c0d is out of range - {this.sigma_c0d}");
        if (this.kcz <= 0 || double.IsNaN(this.kcz)) throw new Exception($"kcz is out of range - {this.kcz}");
        if (this.fc0d <= 0 || double.IsNaN(this.fc0d)) throw new Exception($"fc0d is out of range - {this.fc0d}");
        if (double.IsNaN(this.sigma_mzd)) throw new Exception($"sigma_mzd is out of range - {this.sigma_mzd}");
        if (this.fmzd <= 0 || double.IsNaN(this.fmzd)) throw new Exception($"fmzd is out of range - {this.fmzd}");

        Calculate();
    }
    #endregion

    #region Methodes
    private void Calculate()
    {
        // If all three stresses are zero, the utilization is 0 and the full LaTeX string is kept.
        if (sigma_myd == 0 && sigma_c0d == 0 && sigma_mzd == 0)
        {
            Utilization = 0;
        }
        else
        {
            if (!double.IsNaN(fmyd) && fmyd > 0d && !double.IsNaN(kCrit) && kCrit > 0d && !double.IsNaN(fc0d) && fc0d > 0d && !double.IsNaN(kcz) && kcz > 0d && !double.IsNaN(fmzd) && fmzd > 0d)
            {
                // Compression and strong-axis bending enter linearly, and weak-axis bending is
                // squared. Example: 0.3 + 0.5 + 0.4² = 0.96.
                Utilization = Math.Abs(sigma_c0d) / (kcz * fc0d) + Math.Abs(sigma_myd) / (kCrit * fmyd) + Math.Pow(Math.Abs(sigma_mzd) / fmzd, 2);
            }
            else
            {
                Utilization = double.NaN;
            }

            // Set true equation string for eq. without one of the bending stresses.
            if (sigma_mzd == 0 && sigma_c0d != 0)
            {
                // With no weak-axis bending, the report shows only the compression and strong-axis
                // terms. If both sigma_mzd and sigma_c0d are zero, the full three-term string
                // remains.
                EquationLatexString = @"\frac{\sigma_{c,0,d}}{k_{c,z} \cdot f_{c,0,d}} +
                                       \frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,y,d}}";
            }
            else if (sigma_mzd != 0 && sigma_c0d == 0)
            {
                // With no compression, the report shows only the two bending terms.
                EquationLatexString = @"\frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,y,d}} +
                                        \left ( \frac{\sigma_{m,z,d}}{f_{m,z,d}} \right)^2";
            }
        }
    }
    #endregion
}
