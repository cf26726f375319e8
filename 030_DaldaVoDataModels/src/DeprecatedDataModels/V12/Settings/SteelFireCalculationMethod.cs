/*
 * Steel fire method pinned explicitly to 0 for time and 1 for temperature.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum SteelFireCalculationMethod
    {
        FireTime = 0,
        FireTemperature = 1
    }
}
