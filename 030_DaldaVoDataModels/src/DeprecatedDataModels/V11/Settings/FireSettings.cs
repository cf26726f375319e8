/*
 * Holds the fire time and type, which of the four section sides (top, right, bottom, left) are
 * exposed, and a calculation method, typed as SteelFireCalculationMethod, with a fire temperature.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal class FireSettings
    {
        //Time
        public double? FireTime { get; set; }
        public FireType? FireType { get; set; }

        //Exposure settings
        public bool? TopFireExposed { get; set; }
        public bool? RightSideFireExposed { get; set; }
        public bool? BottomFireExposed { get; set; }
        public bool? LeftSideFireExposed { get; set; }

        public SteelFireCalculationMethod? FireCalculationMethod { get; set; }
        public double? FireTemperature { get; set; }
    }
}
