/*
 * Declares one read-only double, ksh, for implementing types in the steel temperature code.
 */
namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature;

public interface ICorrectionFactorShadow
{
    double ksh { get; }
}
