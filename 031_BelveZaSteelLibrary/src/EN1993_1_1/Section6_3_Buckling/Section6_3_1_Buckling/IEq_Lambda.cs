/*
 * Exposes the slenderness Lambda alongside Fy and Ncr, with LaTeX and RTF text and a results
 * rendering.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
public interface IEq_Lambda
{
    public string EquationLatexString { get; }
    public string EquationRtfString { get; }
    public double Fy { get; }
    public double Lambda { get; }
    public double Ncr { get; }

    public string GetEquationLatexStringWithResults();
}
