/*
 * Steel fire calculation choices for V7 data: by fire time or by fire temperature.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum SteelFireCalculationMethod
{
    FireTime,
    FireTemperature,
}
