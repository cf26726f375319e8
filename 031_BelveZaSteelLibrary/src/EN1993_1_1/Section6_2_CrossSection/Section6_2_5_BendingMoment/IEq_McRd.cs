/*
 * Declares a bending resistance equation with yield strength, partial factor and McRd, its LaTeX,
 * RTF and number text, and a results rendering through a bending-moment converter.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
public interface IEq_McRd
{
    public double Fy { get; }
    public double GammaM0 { get; }

    public double McRd { get; }

    /// <summary>
    /// LatexString
    /// </summary>
    public string EquationLatexString { get; }

    public string EquationRtfString { get; }

    public string EquationNo { get; }
    public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<BendingMoment> unitConverter);
}
