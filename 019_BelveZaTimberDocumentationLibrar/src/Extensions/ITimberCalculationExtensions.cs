/*
 * Turns the design-check result of a timber calculation into MigraDoc content for a PDF report.
 * SetRelevantEquationToPdf is the entry point. A calculation that has not been calculated gets an
 * error block showing its message and its utilization in red. A calculated one is sent, by its
 * runtime type, to that type's own SetEquationToPdf, and types without a case get a generic
 * fallback table. Every block is appended to the document's last section, and one shared
 * UnitService instance formats the x positions and utilizations.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Library.Models;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
using BelveZa.Timber.Library.EN1995_1_1.Section7_NaturalFrequency;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Tension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;

namespace BelveZa.Timber.Documentation.Library.Extensions
{
    internal static class ITimberCalculationExtensions
    {
        /// <summary>
        /// Branches once on Calculated. When it is false, only the error block is written and the
        /// method returns, so the type dispatch runs only for calculated results.
        /// </summary>
        internal static void SetRelevantEquationToPdf(this ITimberCalculation timberCalculation, Document document, LoadCombination loadCombination)
        {
            if (!timberCalculation.Calculated)
            {
                SetErrorDesignEquation(timberCalculation, document, loadCombination);
                return;
            }
            SetEquationToPdf(timberCalculation, document, loadCombination);
        }

        /// <summary>
        /// Builds the caption for a result. When a sectional force is present it gives "x = " plus
        /// the converter's text for X, then ", " and the combination name if that name is not null.
        /// Otherwise it gives the combination name, or "" when there is no combination. For a
        /// combination named "ULS 1" with a force present, the result is "x = &lt;formatted X&gt;,
        /// ULS 1".
        /// </summary>
        internal static string GetLocationString(this ITimberCalculation model, LoadCombination LoadCombination)
        {
            // Any exception from reading the nested properties or from formatting X is swallowed,
            // and the method falls through to the name-only result below.
            try
            {
                if (model?.BeamSection?.SectionalForce is not null)
                {
                    return LoadCombination?.Name is not null
                       ? "x = " + _unitService.XAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X) + ", " + LoadCombination.Name
                       : "x = " + _unitService.XAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X);
                }
            }
            catch
            {
                // Handle any exceptions that might occur while accessing the properties.
            }
            // This can still return null when the combination exists but its Name is null; the
            // fallback caller copes because it tests with IsNullOrWhiteSpace.
            return LoadCombination is not null ? LoadCombination.Name : "";
        }

        /// <summary>
        /// Obtained once from UnitService.GetInstance when the class is first initialized. The
        /// position and utilization formatting in this class all go through this one instance.
        /// </summary>
        private static readonly UnitService _unitService = UnitService.GetInstance();

        private static void SetEquationToPdf(this ITimberCalculation timberCalculation, Document document, LoadCombination loadCombination)
        {
            // A type-pattern switch takes the first case that matches. A case for a derived type
            // placed after its base type's case would never be reached, and the compiler rejects
            // that as an error. So derived types must come before their bases when new cases are
            // added.
            switch (timberCalculation)
            {
                // Uls
                case Section6_1_2:
                    (timberCalculation as Section6_1_2).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_1_4:
                    (timberCalculation as Section6_1_4).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_1_6:
                    (timberCalculation as Section6_1_6).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_4_2:
                    (timberCalculation as Section6_4_2).SetEquationToPdf(document, loadCombination);
                    break;

                // A type pattern also matches subclasses, so every calculation derived from
                // Section6_1_7Base is written by this one overload unless a case above catches it
                // first.
                case Section6_1_7Base:
                    (timberCalculation as Section6_1_7Base).SetEquationToPdf(document, loadCombination);
                    break;

                case CombinedShear:
                    (timberCalculation as CombinedShear).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_1_8:
                    (timberCalculation as Section6_1_8).SetEquationToPdf(document, loadCombination);
                    break;

                case CombinedTorsionShear:
                    (timberCalculation as CombinedTorsionShear).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_2_3:
                    (timberCalculation as Section6_2_3).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_2_4:
                    (timberCalculation as Section6_2_4).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_3_2:
                    (timberCalculation as Section6_3_2).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_3_3:
                    (timberCalculation as Section6_3_3).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_3_3_CombinedLTBAndBuckling:
                    (timberCalculation as Section6_3_3_CombinedLTBAndBuckling).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_3_3_GermanNA:
                    (timberCalculation as Section6_3_3_GermanNA).SetEquationToPdf(document, loadCombination);
                    break;

                // Sls
                case SE_DeflectionBase:
                    (timberCalculation as SE_DeflectionBase).SetEquationToPdf(document, loadCombination);
                    break;

                // The natural-frequency overload takes only the document, so the load combination
                // is not passed on and no combination-specific text comes from this call.
                case SLS_NaturalFrequency:
                    (timberCalculation as SLS_NaturalFrequency).SetEquationToPdf(document);
                    break;

                // Fire
                case Section6_1_2_Tension_Fire:
                    (timberCalculation as Section6_1_2_Tension_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_1_4_Compression_Fire:
                    (timberCalculation as Section6_1_4_Compression_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_1_6Bending_Fire:
                    (timberCalculation as Section6_1_6Bending_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_4_2_Fire:
                    (timberCalculation as Section6_4_2_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_1_7ShearBase_Fire:
                    (timberCalculation as Section6_1_7ShearBase_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case CombinedShear_Fire:
                    (timberCalculation as CombinedShear_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_1_8_Torsion_Fire:
                    (timberCalculation as Section6_1_8_Torsion_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case CombinedTorsionShear_Fire:
                    (timberCalculation as CombinedTorsionShear_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_2_3Fire:
                    (timberCalculation as Section6_2_3Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_2_4Fire:
                    (timberCalculation as Section6_2_4Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_3_2_Fire:
                    (timberCalculation as Section6_3_2_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_3_3_LTB_Fire:
                    (timberCalculation as Section6_3_3_LTB_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_3_3CombinedLTBAndBuckling_Fire:
                    (timberCalculation as Section6_3_3CombinedLTBAndBuckling_Fire).SetEquationToPdf(document, loadCombination);
                    break;

                case Section6_3_3_GermanNAFire:
                    (timberCalculation as Section6_3_3_GermanNAFire).SetEquationToPdf(document, loadCombination);
                    break;

                // Global stability & combined checks (single calculations)
                case DecoupledGeneralMethod:
                    (timberCalculation as DecoupledGeneralMethod).SetEquationToPdf(document, loadCombination);
                    break;

                case LinearSummation:
                    (timberCalculation as LinearSummation).SetEquationToPdf(document, loadCombination);
                    break;

                case DecoupledGeneralMethodFire:
                    (timberCalculation as DecoupledGeneralMethodFire).SetEquationToPdf(document, loadCombination);
                    break;

                case LinearSummationFire:
                    (timberCalculation as LinearSummationFire).SetEquationToPdf(document, loadCombination);
                    break;

                default:
                    // Calculated results of a type with no case are still reported, through the
                    // generic table, rather than being left out of the document.
                    SetDefaultFallBackDesignEquation(timberCalculation, document, loadCombination);
                    break;
            }
        }

        private static void SetErrorDesignEquation(this ITimberCalculation model, Document document, LoadCombination loadCombination)
        {
            // The "[red]" marker is part of the text handed to EquationImage, and the utilization
            // is formatted by the shared converter. The model's Utilization is shown even though
            // the calculation did not complete.
            var errorMessage = "u =[red]" + _unitService.UtilizationConverter.GetDisplayString(model.Utilization);
            var equationImage = new EvmeLia.Migradoc.Library.Models.EquationImage(errorMessage);

            // There are two columns: the left one, width 10, holds the message text and the right
            // one, width 7, holds the equation image. SetupStandardDesignEquationTable receives
            // these widths.
            double[] columnWidthsDefault = [10, 7];
            var table = EvmeLia.Migradoc.Standard.Library.Factories.TableFactory.SetupStandardDesignEquationTable(columnWidthsDefault);
            var row = table.AddRow();
            // The model's own ErrorMessage fills the left cell, which is left-aligned so that
            // longer text reads naturally.
            row.Cells[0].AddParagraph(model.ErrorMessage);
            row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[1].AddParagraph().Add(equationImage.MigraDocImage);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            // Vertical centering keeps the image level with a message that may wrap over several
            // lines.
            row.Cells[1].VerticalAlignment = VerticalAlignment.Center;

            // The bold description is added before the table, so in the last section it appears as
            // a heading directly above it.
            document.LastSection.AddParagraph().AddFormattedText(model.Description, TextFormat.Bold);
            document.LastSection.Add(table);
        }

        private static void SetDefaultFallBackDesignEquation(this ITimberCalculation model, Document document, LoadCombination loadCombination)
        {
            // Worked out first so that a failed lookup, which GetLocationString absorbs, cannot
            // interrupt the building of the table below.
            var locationString = GetLocationString(model, loadCombination);

            // Despite its variable name, this is the LaTeX utilization string with results from
            // the model, and it is rendered as the equation image, not as an error.
            var errorMessage = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);

            double[] columnWidthsDefault = [10, 7];
            var table = EvmeLia.Migradoc.Standard.Library.Factories.TableFactory.SetupStandardDesignEquationTable(columnWidthsDefault);

            var equationImage = new EvmeLia.Migradoc.Library.Models.EquationImage(errorMessage);
            var row = table.AddRow();
            // Fixed placeholder text marks that no type-specific derivation exists for this
            // calculation type.
            row.Cells[0].AddParagraph("Calculation details not available");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[1].AddParagraph().Add(equationImage.MigraDocImage);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Cells[1].VerticalAlignment = VerticalAlignment.Center;

            document.LastSection.AddParagraph().AddFormattedText(model.Description, TextFormat.Bold);
            // The caption paragraph is skipped when GetLocationString gave null, empty or
            // whitespace, for example when there is no load combination and no sectional force.
            if (!string.IsNullOrWhiteSpace(locationString))
                document.LastSection.AddParagraph(locationString);
            // The order here is description, then the optional location, then the table. It
            // mirrors the error block, with the location line inserted in between.
            document.LastSection.Add(table);
        }
    }
}
