/*
 * Evaluates the elastic stress interaction for one stress point in fire. The reference for every
 * stress ratio is the design strength ky_Theta * Fy / GammaMfi. The constructor validates Fy,
 * GammaMfi and ky_Theta, builds the displayed LaTeX formula and computes the utilization. It marks
 * the result Calculated only when that utilization is a number.
 */
namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;

public class Section6_2_1_Fire
{
    public bool Calculated { get; } = false;

    public string Description { get; } = "Elastic Stress Verification (EN 1993-1-1 6.2.1)";

    /// <summary>
    /// The constructor replaces this full formula with the one built by GetEquationLatexString.
    /// </summary>
    public string EquationLatexString { get; internal set; } =
        @"\left( \frac{\sigma_{x,Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right)^2 + \left( \frac{\sigma_{z,Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right)^2 - \left( \frac{\sigma_{x,Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right) \cdot \left( \frac{\sigma_{z,Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right) + 3 \cdot \left( \frac{\tau_{Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right)^2 ";

    public string SectionNo { get; } = "6.2.1";

    internal Section6_2_1_Fire(double sigma_xEd, double sigma_zEd, double tauEd, double fy, double gammaMfi,
        double ky_Theta)
    {
        Fy = fy;
        GammaMfi = gammaMfi;
        this.ky_Theta = ky_Theta;
        Sigma_XEd = sigma_xEd;
        Sigma_ZEd = sigma_zEd;
        Tau_Ed = tauEd;

        // Throws ArgumentException for an out-of-range input. NaN values pass these tests, since
        // NaN fails both <= and <.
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

    public double GammaMfi { get; }

    public double ky_Theta { get; }

    public double Utilization { get; }

    public string GetEquationLatexStringWithResults(
        GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter = null)
    {
        return
            EquationLatexString + @" = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private string GetEquationLatexString()
    {
        var equationLatexString = "";
        equationLatexString += @"\left( \frac{\sigma_{x,Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right)^2";
        // The z terms are shown only when Sigma_ZEd is not 0. A NaN Sigma_ZEd also counts as not
        // 0, so its terms are shown.
        if (Sigma_ZEd != 0)
            equationLatexString +=
                @"+ \left( \frac{\sigma_{z,Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right)^2";
        if (Sigma_ZEd != 0)
            equationLatexString +=
                @"- \left( \frac{\sigma_{x,Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right) \cdot \left( \frac{\sigma_{z,Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right)";
        equationLatexString +=
            @"+ 3 \cdot \left( \frac{\tau_{Ed}}{k_{y,\theta} \cdot f_y/\gamma_{M,fi}} \right)^2";
        return equationLatexString;
    }

    /// <summary>
    /// NaN stresses are treated as 0, and the absolute shear enters squared. The result is the
    /// squared sum, not its root. Example: Fy 355, ky_Theta 0.5 and GammaMfi 1.0 give a strength of
    /// 177.5. With sigma x 100, sigma z 0 and tau 50, this gives 0.317 + 0.238 = 0.555.
    /// </summary>
    private double Eq6_1()
    {
        var sigma_XEd = 0.0;
        var sigma_ZEd = 0.0;
        var abs_Tau_Ed = 0.0;
        if (!double.IsNaN(Sigma_XEd)) sigma_XEd = Sigma_XEd;
        if (!double.IsNaN(Sigma_ZEd)) sigma_ZEd = Sigma_ZEd;
        if (!double.IsNaN(Tau_Ed)) abs_Tau_Ed = Math.Abs(Tau_Ed);

        var utilizationValue_6_1 = Math.Pow(sigma_XEd / (ky_Theta * Fy / GammaMfi), 2) +
                                   Math.Pow(sigma_ZEd / (ky_Theta * Fy / GammaMfi), 2) -
                                   sigma_XEd / (ky_Theta * Fy / GammaMfi) *
                                   (sigma_ZEd / (ky_Theta * Fy / GammaMfi)) + 3 *
                                   Math.Pow(abs_Tau_Ed / (ky_Theta * Fy / GammaMfi), 2);

        return utilizationValue_6_1;
    }

    private void checkInput()
    {
        if (Fy <= 0) throw new ArgumentException($"Fy value out of range - {Fy}");
        if (GammaMfi <= 0) throw new ArgumentException($"γMfi value out of range - {GammaMfi}");
        // A ky_Theta of 0 passes this test and makes the strength 0, so the stress ratios become
        // infinite or NaN.
        if (ky_Theta < 0) throw new ArgumentException($"ky_Theta value out of range - {ky_Theta}");
    }
}
