/*
 * Design code, consequence, safety and service classes, site and snow input, and the partial
 * factors for each material. Steel, timber and concrete factors are kept apart. Most materials
 * have separate fire or ALS factors next to the normal ones, and timber has one factor per product
 * kind. Concrete also stores humidity, cot theta and how compression rebars are used. Every value
 * is nullable, so a JSON file that lacks a key leaves that value null.
 */
using DaldaVo.DataModels.Timber;

namespace DaldaVo.DataModels.Settings;

public class DesignSettings
{
    #region Properties

    public DesignCode? DesignCode { get; set; }
    public ConsequenceClass? ConsequenceClass { get; set; }
    public SafetyClass? SafetyClass { get; set; }
    public SiteLocation? SiteLocation { get; set; }
    /// <summary>
    /// This is stored under the key CharacteristicSnowLoad, but its type is an options type rather
    /// than a plain number.
    /// </summary>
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
    public double? ConcreteGammaC { get; set; }
    public double? ConcreteGammaS { get; set; }
    public double? ConcreteGammaCE { get; set; }
    public double? ConcreteGammaCTension { get; set; }
    public double? ConcreteGammaCFire { get; set; }
    public double? ConcreteGammaCALS { get; set; }
    public double? ConcreteGammaSFireALS { get; set; }
    public double? ConcreteGammaCEFireALS { get; set; }
    public double? RelativeHumidity { get; set; }
    public double? CotTheta { get; set; }
    public UseRebarsInCompressionOptions? UseRebarsInCompression { get; set; }

    #endregion
}
