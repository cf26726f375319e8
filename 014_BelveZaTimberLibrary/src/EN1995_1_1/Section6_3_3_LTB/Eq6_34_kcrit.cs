using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;

/// <summary>
/// Eq. 6.34
/// </summary>
public class Eq6_34_kcrit
{
    #region Fields
    /// <summary>
    /// Lazy cache for kCrit. Null means it has not been computed yet.
    /// </summary>
    private double? _kCrit = null;
    #endregion

    #region Properties
    /// <summary>
    /// Equation string. <br /> <br />
    /// This is usefull for sorting when used in a list. 
    /// </summary>
    public string Equation { get; } = "Eq. 6.34";
    #endregion

    #region Internals
    /// <summary>
    /// Eq. 6.34 from DIN EN 1995-1-1:2010-12 6.3.3 Beams subjected to combined lateral torsional buckling and bending <br />
    /// </summary>
    internal static Eq6_34_kcrit GetEq6_34_kcrit(BeamParameters beamParameters, BeamSection beamSection, double fmk)
    {
        // First, get Eq. 6.31
        Eq6_31_Sigma_m_crit sigma_m_crit = new(beamParameters.Mcr, beamSection.TimberSection.Wely);
        // sigma_m,crit from Mcr and the elastic section modulus. It must come first because the
        // slenderness below depends on it.
        double sigma_m_crits = sigma_m_crit.Sigma_m_crit;
        // Get Eq. 6.30
        Eq6_30_Lambda_rel_m lambda_rel_m = new(fmk, sigma_m_crits);
        // The relative slenderness is the only input Eq. 6.34 needs. The intermediate objects are
        // not kept.
        double lambda_rel_ms = lambda_rel_m.Lambda_m_crit;
        // Get eq. 6.34
        return new(lambda_rel_ms);
    }
    #endregion

    #region Input properties
    /// <summary>
    /// lambda rel m.
    /// </summary>
    public double Lambda_rel_m { get; }

    /// <summary>
    /// kcrit.
    /// </summary>
    public double kCrit
    {
        // Computed on first read and then cached. Lambda_rel_m is get-only, so the cached value
        // cannot go stale.
        get { if (_kCrit == null) _kCrit = getkCrit(); return (double)_kCrit;}
    }
    #endregion

    #region Ctor
    /// <summary>
    /// Constructor for check according to EN Eq. 6.34 in section 6.3.3 Beams subjected to combined lateral torsional buckling and bending <br />
    /// </summary>
    public Eq6_34_kcrit(double Lambda_rel_m)
    {
        this.Lambda_rel_m = Lambda_rel_m;

        // Zero is allowed and gives kCrit = 1. Negative or NaN slenderness throws here, so
        // getkCrit never sees it.
        if (this.Lambda_rel_m < 0 || double.IsNaN(this.Lambda_rel_m)) throw new Exception($"Lambda_rel_m is out of range - {this.Lambda_rel_m}");
    }
    #endregion

    #region Methodes
    private double getkCrit()
    {
        // The three ranges meet without gaps. Example: at 0.75 the middle formula gives 0.9975. At
        // 1.40 it gives 0.51, and 1 / 1.40² gives 0.510.
        if (Lambda_rel_m <= 0.75)
        {
            return 1;
        }
        else if (Lambda_rel_m <= 1.40 && Lambda_rel_m > 0.75)
        {
            return 1.56 - 0.75 * Lambda_rel_m;
        }
        else if (Lambda_rel_m > 1.40)
        {
            return 1 / Math.Pow(Lambda_rel_m, 2);
        }

        // Only a value failing every comparison gets here, which means NaN, and the constructor
        // already rejects that.
        throw new Exception($"Lambda_rel_m is out of range - {Lambda_rel_m}");
    }
    #endregion
}
