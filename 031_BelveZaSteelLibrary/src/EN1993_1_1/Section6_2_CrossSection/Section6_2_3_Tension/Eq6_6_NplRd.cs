/*
 * Computes the plastic tension resistance NplRd = A·fy/γM0 once in the constructor, and can render
 * the equation with its value through a force unit converter.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using GarveZa.Library;
using GarveZa.Library.Units;

/// <summary>
/// Eq. 6.6: Tension resistance of cross-section - NplRd
/// NplRd = A * fy / γM0
/// </summary>
public class Eq6_6_NplRd
{
    public string EquationRtfString { get; } = "NplRd = A * fy / γM0";
    public string EquationLatexString { get; } = @"N_{pl,Rd} = \frac{A \cdot f_y}{\gamma_{M0}}";
    public string EquationNo { get; } = "Eq. 6.6";

    internal Eq6_6_NplRd(double gammaM0, double fy, double A)
    {
        Fy = fy;
        GammaM0 = gammaM0;
        this.A = A;
        NplRd = Eq6_6();
    }

    public double Fy { get; }
    public double GammaM0 { get; }
    public double A { get; }

    public double NplRd { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(NplRd);
    }

    private double Eq6_6()
    {
        // Only the area is tested here, and a zero or negative A returns NaN. Example: A 5000, fy
        // 355 and γM0 1.0 give 1,775,000 in the units of the inputs.
        if (A > 0.0)
        {
            return (A * Fy / GammaM0);
        }
        else return double.NaN;
    }
}
