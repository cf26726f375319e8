using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;

/// <summary>
/// This is the source of the section temperature field and rebar temperatures used by the damage
/// and capacity checks.
/// </summary>
public abstract class AnnexA
{
    /// <summary>
    /// Concrete temperature [°C]. List of (θ [°C], y [mm], z [mm]).
    /// </summary>
    public abstract List<(double θc, double y, double z)> ConcreteTemperatures { get; }
    /// <summary>
    /// Rebar temperatures. List of (θ[°C], reinforcement). 
    /// </summary>
    public abstract List<(double temperature, LongitudinalReinforcement reinforcement)> RebarTemperatures { get; }
    /// <summary>
    /// Stirrup temperature [°C]
    /// </summary>
    public abstract double StirrupTemperature { get; }

    /// <summary>
    /// Get temperature [°C] at point y and z
    /// </summary>
    public abstract double GetTemperatureAtPoint(double y, double z);
    /// <summary>
    /// The T-shape calculator casts this to reach the temperature calculators for the flange and
    /// web rectangles.
    /// </summary>
    internal abstract ISectionTemperatureCalculator SectionTemperatureCalculator { get; }
}
