/*
 * Exposes VEd and rho with LaTeX and RTF text; unlike its siblings, its results rendering takes no
 * unit converter.
 */
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
public interface IEq_Rho
{
    public double VEd { get; }
    public double rho { get; }

    public string EquationLatexString { get; }

    public string EquationRtfString { get; }

    public string GetEquationLatexStringWithResults();
}
