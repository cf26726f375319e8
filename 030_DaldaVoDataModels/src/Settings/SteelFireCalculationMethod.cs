/*
 * Steel fire calculation choices: by fire time (0) or by fire temperature (1).
 */
namespace DaldaVo.DataModels.Settings;

public enum SteelFireCalculationMethod
{
    FireTime,
    FireTemperature,
}
