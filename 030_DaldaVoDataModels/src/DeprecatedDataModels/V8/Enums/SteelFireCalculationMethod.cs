/*
 * Steel fire calculation choices for V8 data: by fire time or by fire temperature.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum SteelFireCalculationMethod
{
    FireTime,
    FireTemperature,
}
