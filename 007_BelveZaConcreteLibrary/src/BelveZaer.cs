/*
 * Collects one or more beam sections with their design settings, checks the input, and on request
 * runs the chosen design checks: ULS, ALS, SLS and fire. The constructor stores the inputs and
 * flags, may switch anchorage off, then validates. Calculate runs ULS, ALS, SLS and fire in that
 * order; each step hands this object to a chapter helper and stores what it returns. Result
 * properties stay null until Calculate sets them, and only enabled checks set them.
 * CalculationWarnings is rebuilt on every read from the sections' CotTheta values and from the
 * stored ULS results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using static BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage.AnnexB;
using static BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete.Section3_1_4_ShrinkageStrain;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1;
using BelveZa.Concrete.Library.EN1992_1_2;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.EN1992_1_2.Section9_2_Anchorage;

namespace BelveZa.Concrete.Library
{
    /// <summary>
    /// Runs the design checks on sections that must share one concrete section and one material, as
    /// CheckInput enforces.
    /// </summary>
    public class BelveZaer
    {
        /// <summary>
        /// Wraps the single section in a one-element list and forwards it to the list constructor,
        /// so the anchorage rule and validation apply in the same way.
        /// </summary>
        public BelveZaer(
            BeamSection beamSection,
            DesignSettings designSettings,
            double? fn = null,
            bool checkULS = false,
            bool checkSLS_U = false,
            bool checkSLS_Fn = false,
            bool checkSLS_SigmaS = false,
            bool checkSLS_Wk = false,
            bool checkFire = false,
            bool checkAnchorage = false,
            bool checkALS = false)
            : this(new List<BeamSection>() { beamSection }, designSettings, fn, checkULS, checkSLS_U, checkSLS_Fn, checkSLS_SigmaS, checkSLS_Wk, checkFire, checkAnchorage, checkALS)
        {
        }

        /// <summary>
        /// The check flags are set only in the constructor; CheckAnchorage is the only one the
        /// constructor can change after copying it.
        /// </summary>
        public bool CheckULS { get; } = false;

        public bool CheckSLS_U { get; } = false;

        public bool CheckSLS_Fn { get; } = false;

        public bool CheckSLS_SigmaS { get; } = false;

        public bool CheckSLS_Wk { get; } = false;

        public bool CheckALS { get; } = false;

        public bool CheckFire { get; } = false;

        public bool CheckAnchorage { get; } = false;

        public BelveZaer(
            List<BeamSection> beamSections,
            DesignSettings designSettings,
            double? fn = null,
            bool checkULS = false,
            bool checkSLS_U = false,
            bool checkSLS_Fn = false,
            bool checkSLS_SigmaS = false,
            bool checkSLS_Wk = false,
            bool checkFire = false,
            bool checkAnchorage = false,
            bool checkALS = false)
        {
            // The list is kept as passed, so changes the caller makes to it later are seen by
            // Calculate and by the warnings.
            BeamSections = beamSections;

            DesignSettings = designSettings;

            // Optional value, null by default; it is only stored here and reaches the chapter
            // helpers through this object.
            this.fn = fn;

            CheckULS = checkULS;
            CheckSLS_U = checkSLS_U;
            CheckSLS_Fn = checkSLS_Fn;
            CheckSLS_SigmaS = checkSLS_SigmaS;
            CheckSLS_Wk = checkSLS_Wk;
            CheckALS = checkALS;
            CheckFire = checkFire;
            CheckAnchorage = checkAnchorage;

            // Anchorage stays on only if every section has NEd, VyEd and MzEd exactly zero; one
            // section with NEd = 0.001 switches it off for all sections, and no error is raised.
            if (CheckAnchorage)
            {
                // This runs before CheckInput, so with anchorage requested a null list fails here
                // with LINQ's null-source exception rather than the ArgumentException from
                // CheckInput.
                if (beamSections.Any(item => item.SectionalForce.NEd != 0
                || (item.SectionalForce.VyEd != 0)
                || (item.SectionalForce.MzEd != 0)))
                {
                    CheckAnchorage = false;
                }
            }

            // Validation runs last, after all properties are set, and throws ArgumentException on
            // bad input, so no invalid instance is returned.
            CheckInput();
        }

        public List<BeamSection> BeamSections { get; }

        public DesignSettings DesignSettings { get; }

        public double? fn { get; }

        /// <summary>
        /// Null unless Calculate has run with CheckULS set; GetCalculationWarnings handles that
        /// null.
        /// </summary>
        public IReadOnlyList<IConcreteCalculation> ULSCalculations { get; private set; }

        public Section9_2_1_4_TensionReinforcmentAnchorage AnchorageForcesULSStart { get; private set; }

        public Section9_2_1_4_TensionReinforcmentAnchorage AnchorageForcesULSEnd { get; private set; }

        public IReadOnlyList<IConcreteCalculation> SLSCalculations { get; private set; }

        public AnnexB FinalCreepCoefficient { get; private set; }

        public Section3_1_4_ShrinkageStrain ShrinkageStrain { get; private set; }

        public IReadOnlyList<IConcreteCalculation> ALSCalculations { get; private set; }

        public Section9_2_1_4_TensionReinforcmentAnchorage AnchorageForcesALSStart { get; private set; }

        public Section9_2_1_4_TensionReinforcmentAnchorage AnchorageForcesALSEnd { get; private set; }

        public IReadOnlyList<IConcreteCalculation> FireCalculations { get; private set; }

        public Section9_2_1_4_TensionReinforcementAnchorage_Fire AnchorageForcesFireStart { get; private set; }

        public Section9_2_1_4_TensionReinforcementAnchorage_Fire AnchorageForcesFireEnd { get; private set; }

        public ReducedConcreteSectionHelpers ReducedConcreteSectionHelpers { get; private set; }

        /// <summary>
        /// Not cached: each read evaluates the CotTheta limits and the ULS results again.
        /// </summary>
        public List<string> CalculationWarnings => GetCalculationWarnings();

        /// <summary>
        /// Cancellation is checked before each stage, so a cancelled run keeps the results of the
        /// stages that finished. A later call overwrites the results of the enabled checks.
        /// </summary>
        public void Calculate(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var sectionalForce = BeamSections.Select(item => item.SectionalForce);

            // Called on the sections' sectional forces before any chapter runs, so every stage
            // sees the same prepared forces.
            sectionalForce.SetMEdValueTypes();

            CalculateULS(cancellationToken);

            CalculateALS(cancellationToken);

            CalculateSLS(cancellationToken);

            CalculateFire(cancellationToken);
        }

        /// <summary>
        /// Runs the whole synchronous Calculate on the thread pool; cancellation shows up as
        /// OperationCanceledException from inside Calculate. Results should only be read after the
        /// await completes.
        /// </summary>
        public async Task CalculateAsync(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            await Task.Run(() => Calculate(cancellationToken));
        }

        private void CalculateULS(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // --- ULS calculations
            if (CheckULS)
            {
                // Passes this object so the helper can read the sections, the settings and the
                // flags.
                ULSCalculations = Chapter6_ULS.GetAllCalculations(this);

                cancellationToken.ThrowIfCancellationRequested();

                // --- Anchorage
                if (CheckAnchorage)
                {
                    // Start and end anchorage are computed and stored separately; both are skipped
                    // when the constructor turned anchorage off.
                    AnchorageForcesULSStart = Chapter6_ULS.GetAnchorageForcesStart(this);
                    AnchorageForcesULSEnd = Chapter6_ULS.GetAnchorageForcesEnd(this);
                }
            }
        }

        private void CalculateSLS(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // --- SLS calculations
            if (CheckSLS_U || CheckSLS_Fn || CheckSLS_Wk || CheckSLS_SigmaS)
            {
                SLSCalculations = Chapter7_SLS.GetAllCalculations(this);

                cancellationToken.ThrowIfCancellationRequested();

                // Creep coefficient and shrinkage strain are stored for the whole run, not for
                // each section.
                FinalCreepCoefficient = Chapter7_SLS.GetFinalCreepCoefficient(this);

                cancellationToken.ThrowIfCancellationRequested();

                ShrinkageStrain = Chapter7_SLS.GetShrinkageStrain(this);
            }
        }

        private void CalculateALS(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // --- ALS calculations
            if (CheckALS)
            {
                ALSCalculations = Chapter6_ALS.GetAllCalculations(this);

                cancellationToken.ThrowIfCancellationRequested();

                // --- Anchorage
                if (CheckAnchorage)
                {
                    AnchorageForcesALSStart = Chapter6_ALS.GetAnchorageForcesStart(this);
                    AnchorageForcesALSEnd = Chapter6_ALS.GetAnchorageForcesEnd(this);
                }
            }
        }

        private void CalculateFire(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // fire calculations based on EN1992-1-2
            // --- FIRE calculations
            if (CheckFire)
            {
                // A new fire calculator is made for each run. Temperature feeds the damaged zones,
                // both feed the reduced-section helpers, and those feed the fire checks and
                // anchorage, so these steps must keep this order.
                var en1992_1_2 = new EN1992_1_2_Fire();

                var annexA_Temperature = en1992_1_2.GetAnnexA_Temperature(this);

                cancellationToken.ThrowIfCancellationRequested();

                var damagedZonesCalculator = en1992_1_2.GetDamagedZonesCalculator(this, annexA_Temperature);

                cancellationToken.ThrowIfCancellationRequested();

                // Kept in a property so the fire checks and fire anchorage share one reduced
                // section and callers can inspect it.
                ReducedConcreteSectionHelpers = en1992_1_2.GetReducedConcreteSectionHelpers(this, annexA_Temperature, damagedZonesCalculator);

                cancellationToken.ThrowIfCancellationRequested();

                FireCalculations = en1992_1_2.GetAllCalculations(this, ReducedConcreteSectionHelpers);

                cancellationToken.ThrowIfCancellationRequested();

                // --- Anchorage
                if (CheckAnchorage)
                {
                    AnchorageForcesFireStart = en1992_1_2.GetAnchorageForcesStart(this, ReducedConcreteSectionHelpers);
                    AnchorageForcesFireEnd = en1992_1_2.GetAnchorageForcesEnd(this, ReducedConcreteSectionHelpers);
                }
            }
        }

        /// <summary>
        /// Checks the rules the calculations rely on: at least one section, each with a concrete
        /// section and a material, all the same section and material, FireSettings present when
        /// fire is checked, and a known beam type when CheckSLS_U is set.
        /// </summary>
        private void CheckInput()
        {
            if (BeamSections == null || BeamSections.Count == 0)
                throw new ArgumentException("No Beam section to design for");

            // The null-section check comes before the material check, so the material lambda never
            // dereferences a null section.
            if (BeamSections.Find(item => item.ConcreteSection == null) != null)
                throw new ArgumentException("Section is not set");

            if (BeamSections.Find(item => item.ConcreteSection.Material == null) != null)
                throw new ArgumentException("Material is not set");

            // Each section is compared with == against the first one, so unless the type overloads
            // ==, two separate but identical section objects count as "Multiple sections".
            if (!BeamSections.TrueForAll(item => item.ConcreteSection == BeamSections.First().ConcreteSection))
                throw new ArgumentException("Multiple sections");

            if (!BeamSections.TrueForAll(item => item.ConcreteSection.Material == BeamSections.First().ConcreteSection.Material))
                throw new ArgumentException("Multiple Materials");

            if (CheckFire)
            {
                if (DesignSettings.FireSettings == null)
                    throw new ArgumentException("FireSettings is not set");
            }

            if (CheckSLS_U)
            {
                if (!BeamSections.TrueForAll(item => item.BeamType != Enums.BeamType.Unknown))
                    throw new ArgumentException("BeamType was not set");
            }
        }

        /// <summary>
        /// Builds the warnings on demand from the current sections and from whatever ULS results
        /// exist.
        /// </summary>
        private List<string> GetCalculationWarnings()
        {
            List<string> warnings = new();

            // min value of Cot Theta - calculated value
            var minCotTheta = BeamSections.Min(item => item.CotTheta);

            // max value of Cot Theta - calculated value
            var maxCotTheta = BeamSections.Max(item => item.CotTheta);

            // check the values acc. EN1992-1-1 6.2.3(2) Cot(θ)
            if (minCotTheta < 1.00d)
            {
                // Only the extreme values are reported: CotTheta values 0.8, 1.5 and 3.0 give two
                // warnings, showing 0.80 and 3.00. Min and Max cannot meet an empty list, because
                // the constructor rejects one.
                warnings.Add($"Not OK - Cot(θ) is outside limit acc. EN1992-1-1 6.2.3(2) Cot(θ) = {minCotTheta:N2} < 1.00");
            }
            if (maxCotTheta > 2.50d)
            {
                warnings.Add($"Not OK - Cot(θ) is outside limit acc. EN1992-1-1 6.2.3(2) Cot(θ) = {maxCotTheta:N2} > 2.50");
            }

            // Warnings specific to the selected design code are appended after the general 1.00 to
            // 2.50 limit checks.
            warnings.AddRange(DesignSettings.DesignCode.GetCotThetaWarnings(BeamSections));

            // Only the first ULS result of either biaxial type whose minimum capacity fails is
            // reported. If ULS was not run, the null-conditional gives null and no message is
            // added.
            var z = ULSCalculations?.FirstOrDefault(item => item is BiaxialBendingAndAxialForce bbaf && !bbaf.IsMinimumCapacityOK || item is BiaxialBendingAndAxialForce_5_8_9 bbaf_5_8_9 && !bbaf_5_8_9.IsMinimumCapacityOK);
            
            var minimumCapacityString = "";

            if (z != null)
            {
                if (z is BiaxialBendingAndAxialForce bbaf)
                    minimumCapacityString = bbaf.MinimumCapacityString;
                else if (z is BiaxialBendingAndAxialForce_5_8_9 bbaf_5_8_9)
                    minimumCapacityString = bbaf_5_8_9.MinimumCapacityString;
            }
            
            // A failing result whose message is empty or whitespace adds no warning.
            if (!string.IsNullOrWhiteSpace(minimumCapacityString))
                warnings.Add(minimumCapacityString);

            // The list is new on every call, so a caller may change it without affecting later
            // reads.
            return warnings;
        }
    }
}
