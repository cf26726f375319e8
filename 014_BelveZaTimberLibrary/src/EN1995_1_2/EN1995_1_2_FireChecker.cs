/*
 * Assembles every fire-design check for a beam into one list of calculations.
 * GetReducedTimberSectionCalculator builds the reduced cross-section calculator from the first
 * beam section's section and material plus the fire settings. GetAllCalculations passes that
 * calculator, gammaMFi and the beam sections to each FireChecker family, then picks either the
 * member-based buckling checks or the general method with linear summation. When the calculator
 * yields no reduced section, the calculator itself becomes the only entry, so its own state is
 * reported in place of checks. The result is sorted by equation number and returned read-only.
 */
using BelveZa.Timber.Library.EN1995_1_2.Checker;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.GlobalStability.Checker;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using System.Collections.Generic;


using System.Linq;


namespace BelveZa.Timber.Library.EN1995_1_2
{
    public static class EN1995_1_2_FireChecker
    {
        public static IReadOnlyList<ITimberCalculation> GetAllCalculations(BelveZaer input, Section4_2_2Base reducedTimberSectionCalculator)
        {
            List<ITimberCalculation> timberCalculations = new List<ITimberCalculation>();

            // Span between the outermost sections' X positions, passed to the tension and
            // bending-tension checks; with fewer than two sections the extension returns 3.0
            // instead.
            double maxLengthBetweenBeamSections = input.BeamSections.GetMaxLengthBetweenBeamSections();
            double gammaMFi = input.DesignSettings.FireSettings.GammaMfi;
            bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation = input.DesignSettings.FullyOrPartiallyExposedToPrecipitationAndSolarRadiation;

            // A null ReducedTimberSection skips every check family, and the else branch reports
            // the calculator itself.
            if (reducedTimberSectionCalculator.ReducedTimberSection != null)
            {
                timberCalculations.AddRange(FireChecker.GetTensionChecks(input.BeamSections, gammaMFi, reducedTimberSectionCalculator, maxLengthBetweenBeamSections));
                timberCalculations.AddRange(FireChecker.GetCompressionChecks(input.BeamSections, gammaMFi, reducedTimberSectionCalculator));

                timberCalculations.AddRange(FireChecker.GetBendingMomentChecks(input.BeamSections, gammaMFi, reducedTimberSectionCalculator, input.BeamParameters));
                timberCalculations.AddRange(FireChecker.GetShearZAxisChecks(input.BeamSections, gammaMFi, input.DesignSettings.DesignCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
                timberCalculations.AddRange(FireChecker.GetShearYAxisChecks(input.BeamSections, gammaMFi, input.DesignSettings.DesignCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
                timberCalculations.AddRange(FireChecker.GetCombinedShearChecks(input.BeamSections, gammaMFi, input.DesignSettings.DesignCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));

                timberCalculations.AddRange(FireChecker.GetTorsionChecks(input.BeamSections, gammaMFi, reducedTimberSectionCalculator));
                timberCalculations.AddRange(FireChecker.GetCombinedTorsionShearChecks(input.BeamSections, gammaMFi, input.DesignSettings.DesignCode, reducedTimberSectionCalculator, fullyOrPartiallyExposedToPrecipitationAndSolarRadiation));

                timberCalculations.AddRange(FireChecker.GetCombinedBendingTensionChecks(input.BeamSections, gammaMFi, reducedTimberSectionCalculator, maxLengthBetweenBeamSections, input.BeamParameters));
                timberCalculations.AddRange(FireChecker.GetCombinedBendingCompressionChecks(input.BeamSections, gammaMFi, reducedTimberSectionCalculator, input.BeamParameters));
                // Both critical load factors still NaN selects the member-based buckling and
                // lateral-torsional checks; if either has a value, the general method on the
                // first-order out-of-plane sections and the linear summation check run instead.
                if (double.IsNaN(input.BeamParameters.AlphaCr_z) && double.IsNaN(input.BeamParameters.AlphaCr_LTB))
                {
                    timberCalculations.AddRange(FireChecker.GetCombinedBendingBucklingChecks(input.BeamSections, gammaMFi, input.BeamParameters, reducedTimberSectionCalculator));
                    timberCalculations.AddRange(FireChecker.GetLTBChecks(input.BeamSections, gammaMFi, input.BeamParameters.Mcr, reducedTimberSectionCalculator));
                    timberCalculations.AddRange(FireChecker.GetLTBAndBucklingChecks(input.BeamSections, gammaMFi, input.BeamParameters, reducedTimberSectionCalculator));
                    timberCalculations.AddRange(FireChecker.GetLTBAndBucklingGermanNAChecks(input.BeamSections, gammaMFi, input.BeamParameters, reducedTimberSectionCalculator));
                }
                else
                {
                    timberCalculations.AddRange(GeneralMethodChecker.GetGenerealMethodFireChecks(input.FirstOrderOutOfPlaneBeamSections, input.BeamParameters, gammaMFi, reducedTimberSectionCalculator));
                    timberCalculations.AddRange(ImperfectionChecker.GetLinearSummationFireChecks(input.BeamSections, input.BeamParameters, gammaMFi, reducedTimberSectionCalculator));
                }
            }
            else
            {
                // Adding the calculator makes the list non-empty, so the empty-check fallback
                // below never applies on this path.
                timberCalculations.Add(reducedTimberSectionCalculator);
            }

            // Only reached with an empty list when a reduced section exists but no family produced
            // a check; each beam section then gets an empty fire check so every section still
            // appears in the output.
            if (!timberCalculations.Any() && input.BeamSections.Any())
                timberCalculations.AddRange(input.BeamSections.Select(item => EmptyCheck.CreateEmptyFireCheck(item)));

            // OrderBy is stable, so calculations sharing an EquationNo keep the order in which the
            // families above added them.
            return timberCalculations.OrderBy(item => item.EquationNo).ToList().AsReadOnly();
        }


        public static Section4_2_2Base GetReducedTimberSectionCalculator(BelveZaer input)
        {
            // First throws InvalidOperationException on an empty BeamSections list, and sections
            // after the first do not influence the calculator.
            ITimberSection timberSection = input.BeamSections.First().TimberSection;
            TimberMaterial timberMaterial = input.BeamSections.First().TimberMaterial;

            Section4_2_2Base reducedTimberSectionCalculator = timberSection.GetReducedSectionCalculator(timberMaterial, input.DesignSettings.FireSettings);
            return reducedTimberSectionCalculator;
        }
    }
}
