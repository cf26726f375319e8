/*
 * Declares a buckling resistance equation with Fy, GammaM1 and NbRd, its RTF, LaTeX and number
 * text, and a results rendering through a force unit converter.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
public interface IEq_NbRd
{
    public double Fy { get; }
    public double GammaM1 { get; }
    public double NbRd { get; }

    public string EquationRtfString { get; }

    /// <summary>
    /// LatexString
    /// </summary>
    public string EquationLatexString { get; }

    public string EquationNo { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter);
    /// <summary>
    /// Because this member is internal, it can be called only from code in the same assembly.
    /// </summary>
    internal void SetEquationLatexString(string equationLatexString);
}
