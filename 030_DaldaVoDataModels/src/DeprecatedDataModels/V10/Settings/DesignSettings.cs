using System.Reflection.Metadata;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    /// <summary>
    /// data model for settings related to design of the daldaVo project
    /// </summary>
    internal class DesignSettings
    {
        /// <summary>
        /// the EuroCode the design should be done in accordance with
        /// </summary>
        /// <example>EN_1990</example>
        public DesignCode? DesignCode { get; set; }

        /// <summary>
        /// consequence class of the structure
        /// </summary>
        /// <example>CC2</example>
        public ConsequenceClass? ConsequenceClass { get; set; }

        /// <summary>
        /// safety class of the structure
        /// </summary>
        /// <example>Type1</example>
        public SafetyClass? SafetyClass { get; set; }

        /// <summary>
        /// location class of the structure
        /// </summary>
        /// <example>Location1</example>
        public SiteLocation? SiteLocation { get; set; }

        /// <summary>
        /// idea for how the site should be designed wrt snow loading equation 4.1 from eurocode 1
        /// </summary>
        /// <example>CondifenceInterval</example>
        public CharacteristicSnowLoadOptions? CharacteristicSnowLoad { get; set; }

        /// <summary>
        /// partial factor for steel current value acc. to IFC: 1.0
        /// </summary>
        /// <example>1.0</example>
        public double? SteelGammaM0 { get; set; }

        /// <summary>
        /// partial factor for steel current value acc. to IFC: 1.1
        /// </summary>
        /// <example>1.05</example>
        public double? SteelGammaM1 { get; set; }

        /// <summary>
        /// partial factor for steel current value acc. to IFC: 1.0
        /// </summary>
        /// <example>1.0</example>
        public double? SteelGammaMFi { get; set; }

        /// <summary>
        /// service class of the structure
        /// </summary>
        /// <example>Service1</example>
        public ServiceClass? ServiceClass { get; set; }

        /// <summary>
        /// partial factor for glulam beams current value acc. to IFC: 1.25
        /// </summary>
        /// <example>1.25</example>
        public double? TimberGammaMGlulam { get; set; }

        /// <summary>
        /// partial factor for any solid timer current value acc. to IFC: 1.3
        /// </summary>
        /// <example>1.3</example>
        public double? TimberGammaMSolid { get; set; }

        /// <summary>
        /// partial factor for fire calculations current value acc. to IFC: 1.0
        /// </summary>
        /// <example>1.0</example>
        public double? TimberGammaMFi { get; set; }

        /// <summary>
        /// Weather the surface of concrete is exposed to rain and this includes any supplementary factors for precipitation
        /// </summary>
        /// <example>false</example>
        public bool? ExposedToPrecipitationAndSolarRadiation { get; set; }

        /// <summary>
        /// partial factor for concrete
        /// </summary>
        /// <example>1.50</example>
        public double? ConcreteGammaC { get; set; }

        /// <summary>
        /// partial factor for reinforcement steel
        /// </summary>
        /// <example>1.15</example>
        public double? ConcreteGammaS { get; set; }

        /// <summary>
        /// partial factor for the modulus of elasticity of concrete
        /// </summary>
        /// <example>1.0</example>
        public double? ConcreteGammaCE { get; set; }

        /// <summary>
        /// partial factor for concrete in tension
        /// </summary>
        /// <example>1.2</example>
        public double? ConcreteGammaCTension { get; set; }

        /// <summary>
        /// partial factor for concrete in fire calculations
        /// </summary>
        /// <example>1.0</example>
        public double? ConcreteGammaCFi { get; set; }

        /// <summary>
        /// partial factor for reinforcement steel in fire calculations
        /// </summary>
        /// <example>1.0</example>
        public double? ConcreteGammaSFi { get; set; }

        /// <summary>
        /// partial factor for the modulus of elasticity of concrete in fire calculations
        /// </summary>
        /// <example>1.0</example>
        public double? ConcreteGammaCEFi { get; set; }

        /// <summary>
        /// partial factor for concrete in tension in fire calculations
        /// </summary>
        /// <example>1.0</example>
        public double? ConcreteGammaCTensionFi { get; set; }

        /// <summary>
        /// relative humidity of the air that affects concrete's final strengh and modulus
        /// </summary>
        public double? RelativeHumidity { get; set; }

        /// <summary>
        /// Nullable like every other setting, so an older file that lacks it reads as null.
        /// </summary>
        public double? CotTheta { get; set; }

        public UseRebarsInCompressionOptions? UseRebarsInCompression { get; set; }
    }
}
