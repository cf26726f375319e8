/*
 * Holds the design code, consequence, safety and service classes, site and snow data, and material
 * partial factors grouped by steel, timber and concrete, each group with its own FireALS entries.
 * Every member is nullable, so a setting missing from the JSON stays null rather than taking a
 * default.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal class DesignSettings
    {
        public DesignCode? DesignCode { get; set; }
        public ConsequenceClass? ConsequenceClass { get; set; }
        public SafetyClass? SafetyClass { get; set; }
        public SiteLocation? SiteLocation { get; set; }
        public CharacteristicSnowLoadOptions? CharacteristicSnowLoad { get; set; }
        public double? SteelGammaM0 { get; set; }
        public double? SteelGammaM1 { get; set; }
        public double? SteelGammaMFireALS { get; set; }
        public ServiceClass? ServiceClass { get; set; }
        public double? TimberGammaMGlulam { get; set; }
        public double? TimberGammaMSolid { get; set; }
        public double? TimberGammaMLVL { get; set; }
        public double? TimberGammaMFireALS { get; set; }
        public bool? ExposedToPrecipitationAndSolarRadiation { get; set; }
        /// <summary>
        /// The concrete factors GammaC, GammaS and GammaCE each have a FireALS counterpart, while
        /// GammaCTension has none.
        /// </summary>
        public double? ConcreteGammaC { get; set; }
        public double? ConcreteGammaS { get; set; }
        public double? ConcreteGammaCE { get; set; }
        public double? ConcreteGammaCTension { get; set; }
        public double? ConcreteGammaCFireALS { get; set; }
        public double? ConcreteGammaSFireALS { get; set; }
        public double? ConcreteGammaCEFireALS { get; set; }
        public double? RelativeHumidity { get; set; }
        public double? CotTheta { get; set; }
        public UseRebarsInCompressionOptions? UseRebarsInCompression { get; set; }
    }
}
