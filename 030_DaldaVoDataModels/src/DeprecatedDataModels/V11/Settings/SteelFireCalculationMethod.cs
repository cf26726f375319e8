/*
 * Steel fire method with explicit values 0 for time and 1 for temperature.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum SteelFireCalculationMethod
    {
        FireTime = 0,
        FireTemperature = 1
    }
}
