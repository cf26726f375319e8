/*
 * Steel fire calculation choices for V9 data: by fire time or by fire temperature.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum SteelFireCalculationMethod
{
    FireTime,
    FireTemperature,
}
