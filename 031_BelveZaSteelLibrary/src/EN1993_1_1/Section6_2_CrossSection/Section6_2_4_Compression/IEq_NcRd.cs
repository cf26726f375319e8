/*
 * Declares a compression resistance equation with yield strength, partial factor and NcRd, its
 * RTF, LaTeX and number text, and a LaTeX-with-results rendering through a force converter.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_4_Compression;
public interface IEq_NcRd
{
    public double Fy { get; }
    public double GammaM0 { get; }
    public double NcRd { get; }

    public string EquationRtfString { get; }

    /// <summary>
    /// LatexString
    /// </summary>
    public string EquationLatexString { get; }

    public string EquationNo { get; }

    public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<Force> unitConverter);
}
