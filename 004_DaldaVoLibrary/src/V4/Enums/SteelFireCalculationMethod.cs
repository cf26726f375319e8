namespace DaldaVo.Library.V4.Enums;

/// <summary> Fire calculation methods for steel </summary>
public enum SteelFireCalculationMethod : int
{
    /// <summary> Calculates fire based on fire time </summary>
    FireTime = 0,
    /// <summary> Calculates fire based on temperature </summary>
    FireTemperature = 1,
}
