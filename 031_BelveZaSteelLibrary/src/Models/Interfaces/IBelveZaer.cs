/*
 * Contract for a steel design run over a list of beam sections that share one set of design
 * settings and beam parameters. A boolean flag exists for each limit state (ULS, two SLS variants,
 * ALS and fire). Results are read back as calculation lists for each state, with fire section
 * properties, fire deflection checks and critical temperatures held in their own lists.
 */
using BelveZa.Steel.Library.Models.Settings;

namespace BelveZa.Steel.Library.Models.Interfaces;

public interface IBelveZaer
{
    IReadOnlyList<IBeamSection> BeamSections { get; }
    DesignSettings DesignSettings { get; }
    BeamParameters BeamParameters { get; }

    bool CheckULS { get; }
    bool CheckSLS_U { get; }
    bool CheckSLS_Fn { get; }
    bool CheckALS { get; }
    bool CheckFire { get; }

    IReadOnlyList<ISteelCalculation> ULSCalculations { get; }
    IReadOnlyList<ISteelCalculation> SLSCalculations { get; }
    IReadOnlyList<ISteelCalculation> ALSCalculations { get; }
    IReadOnlyList<ISteelCalculation> FireCalculations { get; }

    IReadOnlyList<ISectionFireProperties> SectionFireProperties { get; }
    IReadOnlyList<IRelativeDeflectionCheck> FireDeflectionChecks { get; }
    IReadOnlyList<ICriticalSteelTemperature> CriticalSteelTemperatures { get; }

    /// <summary>
    /// Both methods take a cancellation token that defaults to CancellationToken.None when omitted.
    /// </summary>
    void Calculate(CancellationToken cancellationToken = default);
    Task CalculateAsync(CancellationToken cancellationToken = default);
}
