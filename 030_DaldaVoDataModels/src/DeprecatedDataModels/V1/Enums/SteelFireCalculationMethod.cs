/*
 * Steel fire calculation by time or by temperature, fixed at 0 and 1.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Enums
{
    internal enum SteelFireCalculationMethod
    {
        FireTime = 0,
        FireTemperature = 1
    }
}
