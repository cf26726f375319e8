/*
 * Runs the steel design checks for one or more beam sections that share design settings and beam
 * parameters. Construction stores the inputs and check flags and validates them at once, so an
 * invalid setup throws ArgumentException before any calculation. Calculate then runs the ULS,
 * accidental, SLS, fire and critical-temperature branches in parallel. Each branch reads the
 * shared inputs and writes only its own result properties, which stay null when its flag is off.
 * The checker classes receive this instance and read sections and settings from it.
 */
using BelveZa.Steel.Library.Models.Settings;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_1;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.EN1993_1_2;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_2_Classification;

namespace BelveZa.Steel.Library.Models;

public class BelveZaer
{
    /// <summary>
    /// Wraps a single section in a list and delegates to the list constructor, so validation is
    /// identical.
    /// </summary>
    public BelveZaer(BeamSection beamSection,
        DesignSettings designSettings,
        BeamParameters beamParameters,
        bool checkULS = false,
        bool checkSLS_U = false, 
        bool checkSLS_Fn = false, 
        bool checkFire = false,
        bool checkALS = false)
        : this( new List<BeamSection>() { beamSection }, designSettings, beamParameters, checkULS, checkSLS_U, checkSLS_Fn, checkFire, checkALS)
    {
    }

    public bool CheckULS { get; } = false;
    public bool CheckSLS_U { get; } = false;
    public bool CheckSLS_Fn { get; } = false;
    public bool CheckALS { get; } = false;
    public bool CheckFire { get; } = false;

    public BelveZaer(List<BeamSection> beamSections,
        DesignSettings designSettings,
        BeamParameters beamParameters,
        bool checkULS = false,
        bool checkSLS_U = false,
        bool checkSLS_Fn = false,
        bool checkFire = false,
        bool checkALS = false)
    {
        BeamSections = beamSections;
        DesignSettings = designSettings;
        BeamParameters = beamParameters;
        
        CheckULS = checkULS;
        CheckSLS_U = checkSLS_U;
        CheckSLS_Fn = checkSLS_Fn;
        CheckALS = checkALS;
        CheckFire = checkFire;

        CheckInput();
    }

    public List<BeamSection> BeamSections { get; }
    public DesignSettings DesignSettings { get; }
    public BeamParameters BeamParameters { get; }

    public IReadOnlyList<ISteelCalculation> ULSCalculations { get; private set; }
    public IReadOnlyList<ISteelCalculation> SLSCalculations { get; private set; }
    public IReadOnlyList<ISteelCalculation> ALSCalculations { get; private set; }
    public IReadOnlyList<SectionFireProperties> SectionFireProperties { get; private set; }
    public IReadOnlyList<ISteelCalculation> FireCalculations { get; private set; }
    public IReadOnlyList<SE_DeflectionBase> FireDeflectionChecks { get; private set; }
    public List<CriticalSteelTemperature> CriticalSteelTemperatures { get; private set; }

    /// <summary>
    /// Parallel.Invoke waits for all five branches. An exception in any branch, including
    /// cancellation thrown inside it, surfaces wrapped in an AggregateException; only this first
    /// check throws OperationCanceledException directly.
    /// </summary>
    public void Calculate(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        Parallel.Invoke(
            () => CalculateULS(cancellationToken),
            () => CalculateALS(cancellationToken),
            () => CalculateSLS(cancellationToken),
            () => CalculateFire(cancellationToken),
            () => CalculateCriticalSteelTemperature(cancellationToken));
    }

    public async Task CalculateAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Moves the blocking parallel run onto the thread pool; the token reaches Calculate but is
        // not given to Task.Run itself.
        await Task.Run(() => Calculate(cancellationToken));
    }

    private void CalculateULS(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (CheckULS)
        {
            ULSCalculations = Chapter6_ULSChecker.GetAllCalculations(this);
        }
    }

    private void CalculateSLS(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Either SLS flag triggers the one combined SLS run.
        if (CheckSLS_U || CheckSLS_Fn)
        {
            SLSCalculations = Chapter7_SLSChecker.GetAllCalculations(this);
        }
    }

    private void CalculateALS(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (CheckALS)
        {
            ALSCalculations =  Chapter6_ALSChecker.GetAllCalculations(this);
        }
    }

    private void CalculateFire(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (CheckFire)
        {
            // Fire section properties come first because the fire calculations take them as input;
            // cancellation is rechecked between the three sequential steps.
            SectionFireProperties = EN1993_1_2_FireChecker.GetSectionFireProperties(this);
            cancellationToken.ThrowIfCancellationRequested();
            FireCalculations = EN1993_1_2_FireChecker.GetAllCalculations(this, SectionFireProperties); ;
            cancellationToken.ThrowIfCancellationRequested();
            FireDeflectionChecks = EN1993_1_2_FireChecker.GetDeflectionChecks(this);
        }
    }

    private void CalculateCriticalSteelTemperature(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // Needs both the fire flag and the settings switch; a missing DesignSettings or
        // FireSettings counts as off. The partial factors come from the ULS and fire settings.
        if (CheckFire && (DesignSettings?.FireSettings?.CalculateCriticalSteelTemperature ?? false))
        {
            CriticalSteelTemperatures = CriticalSteelTemperature.GetCriticalSteelTemperatures(this, DesignSettings.ULSSettings.GammaM0, DesignSettings.ULSSettings.GammaM1, DesignSettings.ULSSettings.GammaM2, DesignSettings.FireSettings.GammaMFi);
        }
    }

    private void CheckInput()
    {
        // Rules: at least one section, and every section has a Section and Fy above zero; a NaN Fy
        // also fails, since NaN > 0 is false. FireSettings must exist when fire is checked, and
        // every section needs a known BeamType when CheckSLS_U is set.
        if (BeamSections == null || BeamSections.Count == 0) throw new ArgumentException("No Beam section to design for");
        if (BeamSections.Find(item => item.Section == null) != null) throw new ArgumentException("Section is not set");
        if (!BeamSections.TrueForAll(item => item.Fy > 0.0)) throw new ArgumentException("Fy value out of range");
        if (CheckFire)
        {
            if (DesignSettings.FireSettings == null) throw new ArgumentException("FireSettings is not set");
        }

        if (CheckSLS_U)
        {
            if (!BeamSections.TrueForAll(item => item.BeamType != BelveZa.Steel.Library.Enums.BeamType.Unknown)) throw new ArgumentException("BeamType was not set");
        }
    }
}
