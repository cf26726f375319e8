/*
 * Steel fire method pinned to 0 for time and 1 for temperature.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Enums
{
    internal enum SteelFireCalculationMethod
    {
        FireTime = 0,
        FireTemperature = 1
    }
}
