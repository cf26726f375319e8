/*
 * Fire design input: exposure time and fire type, which of the four sides are exposed, the steel
 * fire calculation method and a fire temperature. All start null.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings;

internal class FireSettings
{
    public double? FireTime { get; set; } = null;
    public FireType? FireType { get; set; } = null;
    public bool? TopFireExposed { get; set; } = null;
    public bool? RightSideFireExposed { get; set; } = null;
    public bool? BottomFireExposed { get; set; } = null;
    public bool? LeftSideFireExposed { get; set; } = null;
    public SteelFireCalculationMethod? FireCalculationMethod { get; set; } = null;
    public double? FireTemperature { get; set; } = null;
}
