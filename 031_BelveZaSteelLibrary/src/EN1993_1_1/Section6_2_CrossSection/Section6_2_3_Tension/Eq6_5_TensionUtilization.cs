/*
 * Computes the tension utilization as the axial force over the plastic resistance NplRd and
 * formats it for display. The constructor rejects a negative force first, then derives Utilization
 * and, from it, UtilizationString.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

/// <summary>
/// Eq. 6.5: Tension utilization check
/// NEd / NplRd ≤ 1.00
/// </summary>
public class Eq6_5_TensionUtilization
{
    public string EquationRtfString { get; } = "NEd / NplRd ≤ 1.00";
    public string EquationLatexString { get; } = @"\frac{N_{Ed}}{N_{pl,Rd}}";
    public string EquationNo { get; } = "Eq. 6.5";

    internal Eq6_5_TensionUtilization(double NEd, double NplRd)
    {
        this.NEd = NEd;
        this.NplRd = NplRd;
        checkInput();
        Utilization = getUtilization();
        UtilizationString = getUtilizationString();
    }

    public double NEd { get; }
    public double NplRd { get; }
    public double Utilization { get; }
    public string UtilizationString { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    private double getUtilization()
    {
        // A NaN or non-positive NplRd, such as the NaN Eq6_6_NplRd returns for a non-positive
        // area, gives NaN instead of dividing. Example: NEd 500 over NplRd 1000 gives 0.5.
        if (!double.IsNaN(NplRd) && NplRd > 0.0)
        {
            var utilization = (Math.Abs(NEd) / NplRd);
            return utilization;
        }
        else
        {
            return double.NaN;
        }
    }

    private string getUtilizationString()
    {
        if (!double.IsNaN(Utilization))
        {
            // The interpolation prints no trailing zeros, so 0.5 shows as "0.5 ≤ 1.00". A NaN
            // utilization gives an empty string.
            var u = Math.Round(Utilization, 2);
            return $"{u} ≤ 1.00";
        }
        else
        {
            return "";
        }
    }

    private void checkInput()
    {
        if (NEd < 0.0) throw new ArgumentException("NEd is not Tension");
    }
}
