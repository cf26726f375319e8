/*
 * Computes the torsion utilization as the size of the design torque over the torsional resistance,
 * once in the constructor. It also keeps a two-decimal display string. The string is built from
 * Utilization, so it has to be computed second, and a NaN utilization gives an empty string.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion;

public class Eq6_23_TorsionUtilization
{
    public string EquationRtfString { get; } = "u = TEd / TRd ≤ 1.00";
    public string EquationLatexString { get; } = @"\frac{T_{Ed}}{T_{Rd}}";
    public string EquationNo { get; } = "Eq. 6.23";

    internal Eq6_23_TorsionUtilization(double TEd, double TRd)
    {
        this.TEd = TEd;
        this.TRd = TRd;
        Utilization = getUtilization();
        UtilizationString = getUtilizationString();
    }

    public double TEd { get; }
    public double TRd { get; }
    public double Utilization { get; }
    public string UtilizationString { get; }


    public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
    {
        return EquationLatexString + " = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    /// <summary>
    /// A NaN or non-positive TRd gives NaN instead of dividing by zero or producing a negative
    /// ratio. The sign of TEd is dropped, so TEd = -12 and TRd = 40 give 0.3.
    /// </summary>
    private double getUtilization()
    {
        if (!double.IsNaN(TRd) && TRd > 0)
        {
            double Utilization = Math.Abs(TEd) / TRd;
            return Utilization;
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
            double roundedUtilization = Math.Round(Utilization, 2);
            return $"{roundedUtilization} ≤ 1.00";
        }
        else
        {
            return "";
        }
    }
}
