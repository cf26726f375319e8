/*
 * Runs timber beam checks for the selected limit states on one or more beam sections that share
 * the same settings and parameters. The constructors store the inputs and five check flags, then
 * validate at once, so bad input makes construction throw ArgumentException and no object is
 * returned. Calculate runs the ULS, SLS, ALS and fire branches in parallel. Each branch passes
 * this whole object to its chapter checker and fills its output list only when its flag is set, so
 * outputs of unselected checks stay null. The fire branch must build the reduced cross-section
 * calculator before calling the fire checker, which consumes it.
 */
using BelveZa.Timber.Library.EN1995_1_1;
using BelveZa.Timber.Library.EN1995_1_2;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelveZa.Timber.Library;
public class BelveZaer
{
    #region Constructors
    /// <summary>
    /// Wraps the single section in a one-item list and delegates to the list constructor, so both
    /// paths get the same validation.
    /// </summary>
    public BelveZaer(BeamSection beamSection, DesignSettings designSettings, BeamParameters beamParameters, bool checkULS = false, bool checkSLS_U = false, bool checkSLS_Fn = false, bool checkFire = false, bool checkALS = false) : this(new List<BeamSection>() { beamSection }, designSettings, beamParameters, checkULS, checkSLS_U, checkSLS_Fn, checkFire, checkALS)
    { }
    public bool CheckULS { get; } = false;
    public bool CheckSLS_U { get; } = false;
    public bool CheckSLS_Fn { get; } = false;
    public bool CheckALS { get; } = false;
    public bool CheckFire { get; } = false;

    /// <summary>
    /// The flags must be assigned before CheckInput runs, because validation reads CheckFire and
    /// CheckSLS_U to decide which extra rules apply.
    /// </summary>
    public BelveZaer(List<BeamSection> beamSections, DesignSettings designSettings, BeamParameters beamParameters, bool checkULS = false, bool checkSLS_U = false, bool checkSLS_Fn = false, bool checkFire = false, bool checkALS = false)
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
    #endregion Constructors
    #region Inputs
    public List<BeamSection> BeamSections { get; }

    /// <summary>
    /// For checking adjacent unbraced timber beams, the performed interaction check is performed based on a state, where the displacement and stresses are 
    /// equal to another BeamSection at a location somewhere adjacent. This input is used as the beam sections representing those stresses and displacement.
    /// </summary>
    public List<BeamSection>? FirstOrderOutOfPlaneBeamSections { get; init; }

    public DesignSettings DesignSettings { get; }
    public BeamParameters BeamParameters { get; }
    #endregion Inputs

    #region Outputs
    /// <summary>
    /// Stays null unless CheckULS is set and Calculate has finished. The SLS, ALS and fire outputs
    /// follow the same rule with their own flags.
    /// </summary>
    public IReadOnlyList<ITimberCalculation> ULSCalculations { get; private set; }
    public IReadOnlyList<ITimberCalculation> SLSCalculations { get; private set; }
    public IReadOnlyList<ITimberCalculation> ALSCalculations { get; private set; }
    /// <summary>
    /// Set by the fire branch before FireCalculations is computed, and handed to the fire checker
    /// that produces them.
    /// </summary>
    public Section4_2_2Base ReducedTimberSectionCalculator { get; private set; }
    public IReadOnlyList<ITimberCalculation> FireCalculations { get; private set; }
    /// <summary>
    /// This is recomputed on every read. With CheckFire set it throws NotImplementedException for
    /// any material other than glulam, solid timber or LVL.
    /// </summary>
    public List<string> CalculationWarnings => GetCalculationWarnings();
    #endregion Outputs

    #region Methods
    /// <summary>
    /// Checks cancellation once before starting. Parallel.Invoke blocks until all four branches end
    /// and wraps any exception from them in an AggregateException, including a cancellation raised
    /// inside a branch. Each branch writes to its own properties, so branches do not overwrite each
    /// other's results.
    /// </summary>
    public void Calculate(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        Parallel.Invoke(
        () => CalculateULS(cancellationToken),
        () => CalculateSLS(cancellationToken),
        () => CalculateALS(cancellationToken),
        () => CalculateFire(cancellationToken)
        );
    }

    public async Task CalculateAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // The synchronous Calculate runs on a thread-pool thread, so its exceptions surface when
        // the returned task is awaited.
        await Task.Run(() => Calculate(cancellationToken));
    }
    #endregion Methods

    #region Private Methods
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
        // SLS runs if either CheckSLS_U or CheckSLS_Fn is set, and one checker call covers both.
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
            ALSCalculations = Chapter6_ALSChecker.GetAllCalculations(this);
        }
    }

    private void CalculateFire(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (CheckFire)
        {
            ReducedTimberSectionCalculator = EN1995_1_2_FireChecker.GetReducedTimberSectionCalculator(this);
            // This second cancellation check sits between the two fire steps, so a cancel that
            // arrives during the reduced-section step skips the fire calculations.
            cancellationToken.ThrowIfCancellationRequested();
            FireCalculations = EN1995_1_2_FireChecker.GetAllCalculations(this, ReducedTimberSectionCalculator);
        }
    }

    /// <summary>
    /// The rules run in order and the first failure throws. For example, two sections with
    /// different TimberSection values and no TaperingProperties fail with "Multiple sections".
    /// Tapering allows the sections to differ, but the materials must always match.
    /// </summary>
    private void CheckInput()
    {
        if (BeamSections == null || BeamSections.Count == 0) throw new ArgumentException("No Beam section to design for");
        if (BeamSections.Find(item => item.TimberSection == null) != null) throw new ArgumentException("Section is not set");
        if (BeamSections.Find(item => item.TimberMaterial == null) != null) throw new ArgumentException("Material is not set");
        if (BeamParameters.TaperingProperties == null && !BeamSections.TrueForAll(item => item.TimberSection == BeamSections.First().TimberSection)) throw new ArgumentException("Multiple sections");
        if (!BeamSections.TrueForAll(item => item.TimberMaterial == BeamSections.First().TimberMaterial)) throw new ArgumentException("Multiple Materials");
        if (CheckFire)
        {
            if (DesignSettings.FireSettings == null) throw new ArgumentException("FireSettings is not set");
        }
        if (CheckSLS_U)
        {
            if (!BeamSections.TrueForAll(item => item.BeamType != Enums.BeamType.Unknown)) throw new ArgumentException("BeamType was not set");
        }
    }

    /// <summary>
    /// A density below the limit only adds a warning. Glulam and solid timber need rho_k &gt;= 290, and
    /// LVL needs rho_k &gt;= 480.
    /// </summary>
    private List<string> GetCalculationWarnings()
    {
        List<string> calculationWarnings = new List<string>();

        if (CheckFire)
        {
            // Only the first section's material is inspected, which is enough because CheckInput
            // requires every section to share the same material.
            var material = BeamSections.First().TimberMaterial;
            if (material.Type == Enums.MaterialType.GluedLaminatedTimber
            || material.Type == Enums.MaterialType.SolidTimber)
            {
                if (material.rho_k < 290) calculationWarnings.Add("Not OK - Charachteristic density outside limit acc. EN1995-1-2 table 3.1 density < 290");
            }
            else if (material.Type == Enums.MaterialType.LVL)
            {
                if (material.rho_k < 480) calculationWarnings.Add("Not OK - Charachteristic density outside limit acc. EN1995-1-2 table 3.1 density < 480");
            }
            else
            {
                throw new NotImplementedException("Material type is not implemented");
            }
        }

        return calculationWarnings;
    }
    #endregion Private Methods
}
