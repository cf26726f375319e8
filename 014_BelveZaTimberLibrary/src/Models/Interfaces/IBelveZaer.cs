using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.Models.Interfaces;

public interface IBelveZaer
{
    /// <summary>
    /// BeamSections are the beam sections to be analysed.
    /// </summary>
    IReadOnlyList<IBeamSection> BeamSections { get; }

    /// <summary>
    /// Designsettings are the settings that governs the designcheck
    /// </summary>
    DesignSettings DesignSettings { get; }

    /// <summary>
    /// Global parameters that can be applied to the members, e.g., support conditions
    /// </summary>
    BeamParameters BeamParameters { get; }

    /// <summary>
    /// CheckULS indicates if ULS should be performed on beam sections
    /// </summary>
    bool CheckULS { get; }

    /// <summary>
    /// CheckSLS_U indicates if maximum vertical deflection, U2Max, should be checked in SLS.
    /// </summary>
    bool CheckSLS_U { get; }

    /// <summary>
    /// CheckSLS_Fn indicates if maximum vibrations, Fn, should be checked in SLS.
    /// </summary>
    bool CheckSLS_Fn { get; }

    /// <summary>
    /// CheckALS indicates if ALS should be performed on beam sections
    /// </summary>
    bool CheckALS { get; }

    /// <summary>
    /// CheckFire indicates if Fire resistance (Brandmotstand) should be checked if applicable.
    /// </summary>
    bool CheckFire { get; }

    /// <summary>
    /// ULS designcalculations
    /// </summary>
    IReadOnlyList<ITimberCalculation> ULSCalculations { get; }

    /// <summary>
    /// SLS designcalculations
    /// </summary>
    IReadOnlyList<ITimberCalculation> SLSCalculations { get; }

    /// <summary>
    /// ALS designcalculations
    /// </summary>
    IReadOnlyList<ITimberCalculation> ALSCalculations { get; }

    /// <summary>
    /// Fire designcalculations
    /// </summary>
    IReadOnlyList<ITimberCalculation> FireCalculations { get; }

    /// <summary>
    /// ReducedTimberSection 
    /// </summary>
    IReducedTimberSection ReducedTimberSection { get; }

    /// <summary>
    /// CalculationWarnings are the warnings generated (if any) during the most recent calculation.
    /// </summary>
    IReadOnlyList<string> CalculationWarnings { get; }

    /// <summary>
    /// Fills the calculation lists and CalculationWarnings according to the Check flags.
    /// </summary>
    void Calculate(CancellationToken cancellationToken = default);
    /// <summary>
    /// Async counterpart of Calculate with the same cancellation contract.
    /// </summary>
    Task CalculateAsync(CancellationToken cancellationToken = default);
}
