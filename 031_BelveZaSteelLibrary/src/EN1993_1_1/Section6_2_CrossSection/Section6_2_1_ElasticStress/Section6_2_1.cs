/*
 * Evaluates the elastic stress criterion in the summary from a longitudinal normal stress, a
 * transverse normal stress and a shear stress, and builds the matching LaTeX text. The constructor
 * first validates Fy and γM0, throwing on non-positive values. It then builds the LaTeX string and
 * computes the utilization, and it sets Calculated only when that result is a number.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.Models.Interfaces;

// =============================================================================
// STRESS VERIFICATION (Eq. 6.1)
// =============================================================================

/// <summary>
/// Verification of elastic stress (Eq 6.1)
/// (σx/(fy/γM0))² + (σz/(fy/γM0))² - (σx/(fy/γM0))×(σz/(fy/γM0)) + 3(τ/(fy/γM0))² ≤ 1
/// </summary>
public class Section6_2_1 : ISectionCalculator
{
    public bool Calculated { get; } = false;
    public string Description { get; } = "Elastic Stress Verification (EN 1993-1-1 6.2.1)";
    public string SectionNo { get; } = "6.2.1";

    internal Section6_2_1(double sigma_xEd, double sigma_zEd, double tauEd, double fy, double gammaM0)
    {
        Fy = fy;
        GammaM0 = gammaM0;
        Sigma_XEd = sigma_xEd;
        Sigma_ZEd = sigma_zEd;
        Tau_Ed = tauEd;
        // Comparisons with NaN are false, so a NaN Fy or γM0 passes checkInput. Eq6_1 then returns
        // NaN and Calculated stays false.
        checkInput();

        EquationLatexString = GetEquationLatexString();
        Utilization = Eq6_1();

        if (!double.IsNaN(Utilization))
        {
            Calculated = true;
        }
    }

    public double Sigma_XEd { get; }
    public double Sigma_ZEd { get; }
    public double Tau_Ed { get; }
    public double Fy { get; }
    public double GammaM0 { get; }

    public double Utilization { get; }
    public string EquationLatexString { get; }

    public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number>? unitConverter = null)
    {
        return EquationLatexString + " = " + Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private string GetEquationLatexString()
    {
        string latex = "";
        latex += @"\left( \frac{\sigma_{x,Ed}}{f_y/\gamma_{M0}} \right)^2";

        // The σz terms are left out of the LaTeX only when σz is exactly zero, where both terms
        // are also zero in Eq6_1, so the displayed formula matches the evaluated one.
        if (Sigma_ZEd != 0.0) latex += @"+ \left( \frac{\sigma_{z,Ed}}{f_y/\gamma_{M0}} \right)^2";
        if (Sigma_ZEd != 0.0) latex += @"- \left( \frac{\sigma_{x,Ed}}{f_y/\gamma_{M0}} \right) \cdot \left( \frac{\sigma_{z,Ed}}{f_y/\gamma_{M0}} \right)";

        latex += @"+ 3 \cdot \left( \frac{\tau_{Ed}}{f_y/\gamma_{M0}} \right)^2";

        return latex;
    }

    /// <summary>
    /// The σx·σz cross term uses the signed stresses, so stresses of opposite sign increase the
    /// utilization. Example: σx = 200, σz = 0, τ = 50, fy/γM0 = 355 gives about 0.317
    /// + 3·0.0198 ≈ 0.377.
    /// </summary>
    private double Eq6_1()
    {
        // Normal stresses keep their sign for the cross term; shear uses its absolute value
        double sigmaX = 0.0;
        double sigmaZ = 0.0;
        double tau = 0.0;

        // A NaN stress component is taken as zero, so one missing component does not turn the
        // whole utilization into NaN.
        if (!double.IsNaN(Sigma_XEd)) { sigmaX = Sigma_XEd; }
        if (!double.IsNaN(Sigma_ZEd)) { sigmaZ = Sigma_ZEd; }
        if (!double.IsNaN(Tau_Ed)) { tau = Math.Abs(Tau_Ed); }

        
        // Each stress is divided by the design strength fy/γM0 before squaring. Example: σx = 100,
        // σz = −100 and fy/γM0 = 200 give 0.25 + 0.25 − (0.5·−0.5) = 0.75.
        var utilization = 
            Math.Pow((sigmaX / (Fy / GammaM0)), 2.0) +
            Math.Pow((sigmaZ / (Fy / GammaM0)), 2.0) -
            (sigmaX / (Fy / GammaM0)) * (sigmaZ / (Fy / GammaM0)) +
            3.0 * Math.Pow((tau / (Fy / GammaM0)), 2.0);

        return utilization;
    }

    private void checkInput()
    {
        if (Fy <= 0.0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaM0 <= 0.0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
    }
}
