using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;

/// <summary>
/// Eq. 6.33
/// </summary>
public class Eq6_33_LTBUtilization : Eq_UtilizationBase
{
    #region Properties
    /// <summary>
    /// Equation string. <br /> <br />
    /// This is usefull for sorting when used in a list. 
    /// </summary>
    public string Equation { get; } = "Eq. 6.33";

    /// <summary>
    /// The Latex string for the equation.
    /// </summary>
    public override string EquationLatexString { get; private protected set; } = @"\frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,y,d}}";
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
    #endregion

    #region Ctor
    /// <summary>
    /// Constructor for check according to EN Eq. 6.33 in section 6.3.3 Beams subjected to combined lateral torsional buckling and bending <br />
    /// </summary>
    public Eq6_33_LTBUtilization(double sigma_md, double kCrit, double fmd)
    {
        this.sigma_md = sigma_md;
        this.kCrit = kCrit;
        this.fmd = fmd;

        // Bending stress may be negative or zero. Only NaN is rejected, because the sign is
        // dropped in the utilization anyway.
        if (double.IsNaN(this.sigma_md)) throw new Exception($"sigma_md is out of range - {this.sigma_md}");
        // kCrit and fmd form the divisor, so both must be strictly positive. A bad value throws
        // here rather than yielding a NaN utilization.
        if (this.kCrit <= 0 || double.IsNaN(this.kCrit)) throw new Exception($"kCrit is out of range - {this.kCrit}");
        if (this.fmd <= 0 || double.IsNaN(this.fmd)) throw new Exception($"fmd is out of range - {this.fmd}");

        // Runs last, so the result is only computed from inputs that passed every check above.
        Calculate();
    }
    #endregion

    #region Methodes
    private void Calculate()
    {
        // The constructor already rejects these values, so the NaN branch below is not reached
        // through the public constructor.
        if (!double.IsNaN(fmd) && fmd > 0d && !double.IsNaN(kCrit) && kCrit > 0d)
        {
            // The sign is discarded so positive and negative moments are checked alike. Example:
            // sigma 12, kCrit 0.8, fmd 15 gives 12 / (0.8 * 15) = 1.0.
            Utilization = Math.Abs(sigma_md) / (kCrit * fmd);
        }
        else
        {
            Utilization = double.NaN;
        }
    }
    #endregion
}
