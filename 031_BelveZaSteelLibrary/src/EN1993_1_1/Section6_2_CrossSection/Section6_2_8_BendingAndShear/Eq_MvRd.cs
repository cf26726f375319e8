/*
 * Computes a moment resistance as Wpl·fy/γM0 from a plastic modulus the caller has already
 * reduced, once in the constructor.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;

public class Eq_MvRd
{
    public string EquationLatexString { get; } = @"M_{V,Rd} = \frac{W_{pl,V} \cdot f_y}{\gamma_{M0}}";
    
    internal Eq_MvRd(double fy, double gammaM0, double Wpl)
    {
        Fy = fy;
        GammaM0 = gammaM0;
        this.Wpl = Wpl;
        MvRd = GetMvRd();
    }

    public double Fy { get; }
    public double GammaM0 { get; }
    public double Wpl { get; }
    public double MvRd { get; }
    
    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
    {
        return EquationLatexString + " = " + unitConverter.GetDisplayString(MvRd);
    }

    /// <summary>
    /// Only Wpl is checked: zero, a negative value or NaN gives NaN. Example: Wpl = 2, Fy = 355 and
    /// GammaM0 = 1 give 710.
    /// </summary>
    private double GetMvRd()
    {
        if (Wpl > 0)
        {
            double MvRd = Wpl * Fy / GammaM0;
            return MvRd;
        }
        else return double.NaN;
    }
}
