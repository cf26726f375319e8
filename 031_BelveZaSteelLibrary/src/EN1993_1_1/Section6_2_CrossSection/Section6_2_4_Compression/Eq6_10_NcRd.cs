/*
 * Computes the compression resistance NcRd = A·fy/γM0 from the gross area once in the constructor.
 * Because it implements IEq_NcRd, Section6_2_4 can hold either it or the Class 4 variant as one
 * type.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_4_Compression;
using GarveZa.Library;
using GarveZa.Library.Units;

// =============================================================================
// COMPRESSION RESISTANCE (CLASS 1, 2, 3 - Eq 6.10)
// =============================================================================

/// <summary>
/// Eq. 6.10: Compression resistance of cross-section (Class 1, 2, 3)
/// NcRd = A * fy / γM0
/// </summary>
public class Eq6_10_NcRd : IEq_NcRd
{
    public string EquationRtfString { get; } = "NcRd = A * fy / γM0";
    public string EquationLatexString { get; } = @"N_{c,Rd} = \frac{A \cdot f_y}{\gamma_{M0}}";
    public string EquationNo { get; } = "Eq. 6.10";

    internal Eq6_10_NcRd(double gammaM0, double fy, double A)
    {
        Fy = fy;
        GammaM0 = gammaM0;
        this.A = A;
        NcRd = Eq6_10();
    }

    public double Fy { get; }
    public double GammaM0 { get; }
    public double A { get; }

    public double NcRd { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(NcRd);
    }

    private double Eq6_10()
    {
        // A zero or negative area returns NaN, which Eq6_9 turns into a NaN utilization. Example:
        // A 4000, fy 275 and γM0 1.0 give 1,100,000.
        if (A > 0.0)
        {
            return (A * Fy / GammaM0);
        }
        else return double.NaN;
    }
}
