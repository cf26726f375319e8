
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    /// <summary>
    /// data model for settings related to fire calculations
    /// </summary>
    internal class FireSettings
    {
        /// <summary>
        /// fire time in seconds exposed to fire
        /// </summary>
        /// <example>60</example>
        public double? FireTime { get; set; }

        /// <summary>
        /// fire type of the structure
        /// </summary>
        /// <example>Standard</example>
        public FireType? FireType { get; set; }

        /// <summary>
        /// true, if top surface of the column or beam is exposed to fire
        /// </summary>
        /// <example>true</example>
        public bool? TopFireExposed { get; set; }

        /// <summary>
        /// true, if the right side surface of the column or beam is exposed to fire
        /// </summary>
        /// <example>false</example>
        public bool? RightSideFireExposed { get; set; }

        /// <summary>
        /// true, if the bottom surface of the column or beam is exposed to fire
        /// </summary>
        /// <example>true</example>
        public bool? BottomFireExposed { get; set; }

        /// <summary>
        /// true, if the left side surface of the column or beam is exposed to fire
        /// </summary>
        /// <example>false</example>
        public bool? LeftSideFireExposed { get; set; }

        /// <summary>
        /// method of calculation for fire resistance of steel sections
        /// </summary>
        /// <example>ConstantTempAndNoRedCapCheck</example>
        public SteelFireCalculationMethod? FireCalculationMethod { get; set; }

        /// <summary>
        /// assumed temperature in the steel for the Iso834Method, NoMethodUnprotected and AstemMethod fire calculation methods.  When using other calculation method this will be disregarded
        /// </summary>
        /// <example>550</example>
        public double? FireTemperature { get; set; }
    }
}
