/*
 * Project-wide design input: design code, consequence and safety class, site location and snow
 * load option. Partial factors are stored as plain numbers per material, with separate fire and
 * ALS values. It also holds the timber service class and exposure, relative humidity, cot theta,
 * and how rebars in compression are used.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings;

internal class DesignSettings
{
    public DesignCode? DesignCode { get; set; } = null;
    public ConsequenceClass? ConsequenceClass { get; set; } = null;
    public SafetyClass? SafetyClass { get; set; } = null;
    public SiteLocation? SiteLocation { get; set; } = null;
    public CharacteristicSnowLoadOptions? CharacteristicSnowLoad { get; set; } = null;
    /// <summary>
    /// Steel keeps M0, M1 and a FireALS factor, while timber below keeps one factor per product
    /// type plus its own FireALS value.
    /// </summary>
    public double? SteelGammaM0 { get; set; } = null;
    public double? SteelGammaM1 { get; set; } = null;
    public double? SteelGammaMFireALS { get; set; } = null;
    public ServiceClass? ServiceClass { get; set; } = null;
    public double? TimberGammaMGlulam { get; set; } = null;
    public double? TimberGammaMSolid { get; set; } = null;
    public double? TimberGammaMLVL { get; set; } = null;
    public double? TimberGammaMFireALS { get; set; } = null;
    public bool? ExposedToPrecipitationAndSolarRadiation { get; set; } = null;
    /// <summary>
    /// Concrete keeps C, S, CE and CTension factors, followed by separate fire, ALS and FireALS
    /// values.
    /// </summary>
    public double? ConcreteGammaC { get; set; } = null;
    public double? ConcreteGammaS { get; set; } = null;
    public double? ConcreteGammaCE { get; set; } = null;
    public double? ConcreteGammaCTension { get; set; } = null;
    public double? ConcreteGammaCFire { get; set; } = null;
    public double? ConcreteGammaCALS { get; set; } = null;
    public double? ConcreteGammaSFireALS { get; set; } = null;
    public double? ConcreteGammaCEFireALS { get; set; } = null;

    public double? RelativeHumidity { get; set; }

    public double? CotTheta { get; set; } = null;

    public UseRebarsInCompressionOptions? UseRebarsInCompression { get; set; } = null;
}
