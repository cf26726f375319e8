/*
 * Computes the Class 4 compression resistance from the effective area, NcRd = Aeff·fy/γM0, in the
 * constructor. It exposes the result through IEq_NcRd like the gross-area variant.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_4_Compression;
using GarveZa.Library;
using GarveZa.Library.Units;

/// <summary>
/// Eq. 6.11: Compression resistance of cross-section (Class 4)
/// NcRd = Aeff * fy / γM0
/// </summary>
public class Eq6_11_NcRd : IEq_NcRd
{
    public string EquationRtfString { get; } = "NcRd = Aeff * fy / γM0";
    public string EquationLatexString { get; } = @"N_{c,Rd} = \frac{A_{eff} \cdot f_y}{\gamma_{M0}}";
    public string EquationNo { get; } = "Eq. 6.11";

    internal Eq6_11_NcRd(double gammaM0, double fy, double Aeff)
    {
        Fy = fy;
        GammaM0 = gammaM0;
        this.Aeff = Aeff;
        NcRd = Eq6_11();
    }

    public double Fy { get; }
    public double GammaM0 { get; }
    public double Aeff { get; }

    public double NcRd { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(NcRd);
    }

    private double Eq6_11()
    {
        // A non-positive Aeff returns NaN. Example: Aeff 3000, fy 275 and γM0 1.1 give 750,000.
        if (Aeff > 0.0)
        {
            return (Aeff * Fy / GammaM0);
        }
        else return double.NaN;
    }
}
