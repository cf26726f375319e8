/*
 * Computes the bending utilization against a shear-reduced moment resistance, |MEd| / MvRd, plus a
 * two-decimal display string. Both are set in the constructor in that order, because the string
 * reads Utilization.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Eq_BendingShearMomentUtilization
{
    public string EquationLatexString { get; } = @"\frac{M_{Ed}}{M_{V,Rd}}";
    
    internal Eq_BendingShearMomentUtilization(double mEd, double mVRd)
    {
        MEd = mEd;
        MvRd = mVRd;
        Utilization = getUtilization();
        UtilizationString = getUtilizationString();
    }

    public double MEd { get; }
    public double MvRd { get; }
    public double Utilization { get; }
    public string UtilizationString { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    /// <summary>
    /// A NaN or non-positive MvRd gives NaN. Example: MEd = -150 and MvRd = 200 give 0.75, shown as
    /// "0.75 ≤ 1.00".
    /// </summary>
    private double getUtilization()
    {
        if (!double.IsNaN(MvRd) && MvRd > 0)
        {
            double Utilization = Math.Abs(MEd) / MvRd;
            return Utilization;
        }
        else
        {
            return double.NaN;
        }
    }

    /// <summary>
    /// A NaN utilization gives an empty string rather than text containing NaN.
    /// </summary>
    private string getUtilizationString()
    {
        if (!double.IsNaN(Utilization))
        {
            double roundedUtilization = Math.Round(Utilization, 2);
            return $"{roundedUtilization} ≤ 1.00";
        }
        else
        {
            return "";
        }
    }
}
