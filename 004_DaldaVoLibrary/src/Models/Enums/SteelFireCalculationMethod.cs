namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// Chooses whether a steel fire calculation is driven by fire time or fire temperature.
/// </summary>
public enum SteelFireCalculationMethod
{
    FireTime,
    FireTemperature,
}
