/*
 * Supplies a fixed shadow correction factor ksh of 1.
 */
namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature
{
    public class Section4_2_5_1_2_CorrectionFactorShadow : ICorrectionFactorShadow
    {
        public double ksh { get; } = 1;
    }
}
