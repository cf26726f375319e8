using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;

/// <summary>
/// Eq. 6.35
/// </summary>
public class Eq6_35_LTBAndBucklingUtilization : Eq_UtilizationBase
{
    #region Properties
    /// <summary>
    /// Equation string. <br /> <br />
    /// This is usefull for sorting when used in a list. 
    /// </summary>
    public string Equation { get; } = "Eq. 6.35";

    /// <summary>
    /// The Latex string for the equation.
    /// </summary>
    public override string EquationLatexString { get; private protected set; } = @"\left ( \frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,y,d}} \right)^2 + \frac{\sigma_{c,0,d}}{k_{c,z} \cdot f_{c,0,d}}";
    #endregion

    #region Input properties
    /// <summary>
    /// Bending stress in the direction of the strong axis.
    /// </summary>
    public double sigma_md { get; }

    /// <summary>
    /// k critical.
    /// </summary>
    public double kCrit { get; }

    /// <summary>
    /// Design value of bending strength in the direction of the strong axis.
    /// </summary>
    public double fmd { get; }

    /// <summary>
    /// Compression stress in the direction of the timber grain.
    /// </summary>
    public double sigma_cd { get; }

    /// <summary>
    /// k_c,z
    /// </summary>
    public double kcz { get; }

    /// <summary>
    /// Design value of compression strength in the direction of the timber grain.
    /// </summary>
    public double fc0d { get; }
    #endregion

    #region Ctor
    /// <summary>
    /// Constructor for check according to EN Eq. 6.35 in section 6.3.3 Beams subjected to combined lateral torsional buckling and bending <br />
    /// </summary>
    public Eq6_35_LTBAndBucklingUtilization(double sigma_md, double kCrit, double fmd, double sigma_cd, double kcz, double fc0d)
    {
        this.sigma_md = sigma_md;
        this.kCrit = kCrit;
        this.fmd = fmd;
        this.sigma_cd = sigma_cd;
        this.kcz = kcz;
        this.fc0d = fc0d;

        // Stresses are checked only for NaN. Their sign is removed in the formula, so compression
        // may arrive negative.
        if (double.IsNaN(this.sigma_md)) throw new Exception($"sigma_md is out of range - {this.sigma_md}");
        if (this.kCrit <= 0 || double.IsNaN(this.kCrit)) throw new Exception($"kCrit is out of range - {this.kCrit}");
        if (this.fmd <= 0 || double.IsNaN(this.fmd)) throw new Exception($"fmd is out of range - {this.fmd}");
        if (double.IsNaN(this.sigma_cd)) throw new Exception($"sigma_cd is out of range - {this.sigma_cd}");
        // kcz and fc0d are divisors and must be strictly positive, like kCrit and fmd.
        if (this.kcz <= 0 || double.IsNaN(this.kcz)) throw new Exception($"kcz is out of range - {this.kcz}");
        if (this.fc0d <= 0 || double.IsNaN(this.fc0d)) throw new Exception($"fc0d is out of range - {this.fc0d}");

        Calculate();
    }
    #endregion

    #region Methodes
    private void Calculate()
    {
        // Without any load the result is exactly 0, without evaluating the formula.
        if (sigma_cd == 0 && sigma_md == 0)
        {
            Utilization = 0;
        }
        else if (!double.IsNaN(fmd) && fmd > 0d && !double.IsNaN(kCrit) && kCrit > 0d && !double.IsNaN(fc0d) && fc0d > 0d && !double.IsNaN(kcz) && kcz > 0d)
        {
            // The strong-axis bending ratio is squared and the compression ratio stays linear.
            // Example: bending ratio 0.8 and compression ratio 0.3 give 0.64 + 0.3 = 0.94.
            Utilization = Math.Pow(Math.Abs(sigma_md) / (kCrit * fmd), 2) + Math.Abs(sigma_cd) / (kcz * fc0d);
        }
        else
        {
            // Not reachable through the constructor, which throws on the same conditions.
            Utilization = double.NaN;
        }
    }
    #endregion
}
