/*
 * Exposes LambdaTheta alongside Lambda and kE_Theta, plus number and RTF text.
 */
namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
public interface IEq4_6_LambdaTheta
{
    public string EquationNo { get; }
    public string EquationRtfString { get; }
    public double kE_Theta { get; }
    public double Lambda { get; }
    public double LambdaTheta { get; }
}
