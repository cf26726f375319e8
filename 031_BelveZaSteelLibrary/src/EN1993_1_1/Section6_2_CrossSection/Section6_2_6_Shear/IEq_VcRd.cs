/*
 * Declares a shear resistance equation with Fy, GammaM0 and VcRd, RTF, LaTeX and number text, and
 * a results rendering whose units come from a force converter.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
public interface IEq_VcRd
{
    public double Fy { get; }
    public double GammaM0 { get; }
    public double VcRd { get; }

    public string EquationRtfString { get; }

    public string EquationLatexString { get; }

    public string EquationNo { get; }
    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter);
}
