/*
 * Declares a torsion-and-shear resistance that exposes only VplTRd as a value, with LaTeX, RTF and
 * number text and a force-converted results rendering.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
public interface IEq_VplTRd
{
    public double VplTRd { get; }

    public string EquationLatexString { get; }

    public string EquationRtfString { get; }

    public string EquationNo { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter);
}
