/*
 * ISection_ChiLT carries only the ChiLT value, so code that needs just the reduction factor can
 * depend on it without the equation texts.
 */
namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
public interface IEq_ChiLT : ISection_ChiLT
{
    public string EquationNo { get; }
    public string EquationRtfString { get; }
    public string EquationLatexString { get; }

    public string GetEquationLatexStringWithResults();
}

public interface ISection_ChiLT
{
    public double ChiLT { get; }
}
