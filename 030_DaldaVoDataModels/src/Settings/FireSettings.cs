/*
 * Fire design inputs: the fire time and fire type, which of the four section faces are exposed,
 * the steel calculation method and a fire temperature.
 */
namespace DaldaVo.DataModels.Settings;

public class FireSettings
{
    #region Properties

    public double? FireTime { get; set; }
    public FireType? FireType { get; set; }
    public bool? TopFireExposed { get; set; }
    public bool? RightSideFireExposed { get; set; }
    public bool? BottomFireExposed { get; set; }
    public bool? LeftSideFireExposed { get; set; }
    public SteelFireCalculationMethod? FireCalculationMethod { get; set; }
    public double? FireTemperature { get; set; }

    #endregion
}
