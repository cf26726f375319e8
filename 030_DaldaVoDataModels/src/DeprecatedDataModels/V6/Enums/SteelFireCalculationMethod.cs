/*
 * Steel fire method with explicit values 0 for time and 1 for temperature.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums
{
    internal enum SteelFireCalculationMethod
    {
        FireTime = 0,
        FireTemperature = 1
    }
}
