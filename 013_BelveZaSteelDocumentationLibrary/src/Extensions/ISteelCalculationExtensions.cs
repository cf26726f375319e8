/*
 * Writes the result of a steel design check into a MigraDoc document as one titled block.
 * SetRelevantEquationToPdf is the entry point. A calculation whose Calculated flag is false gets
 * an error block with its message and utilization. Otherwise SetEquationToPdf hands the
 * calculation to the SetEquationToPdf extension for its concrete check type, and any type not
 * matched gets a generic fallback block. The error and fallback blocks share one layout: a bold
 * description paragraph, then a two-column table with text on the left and a rendered utilization
 * equation image on the right. Number formatting goes through a single UnitService instance held
 * in a static field.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Library.Models;
using BelveZa.Steel.Documentation.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.Models.Interfaces;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using BelveZa.Steel.Library.Helpers;

namespace BelveZa.Steel.Documentation.Library.Extensions
{
    /// <summary>
    /// Static extension methods on ISteelCalculation; the class is internal, so only this assembly
    /// can call them.
    /// </summary>
    internal static class ISteelCalculationExtensions
    {
        /// <summary>
        /// Single UnitService instance obtained once when the class is first used and reused for
        /// every x-position and utilization string formatted here.
        /// </summary>
        private static readonly UnitService _unitService = UnitService.GetInstance();

        #region Public Methods
        /// <summary>
        /// Appends one block for this calculation to the last section of the document, because
        /// every path below writes through document.LastSection; the document therefore needs at
        /// least one section before the call.
        /// </summary>
        internal static void SetRelevantEquationToPdf(this ISteelCalculation steelCalculation, Document document, LoadCombination loadCombination)
        {
            // A calculation that has not run has no results to show in an equation, so only its
            // error message and utilization are printed.
            if (!steelCalculation.Calculated)
            {
                SetErrorDesignEquation(steelCalculation, document, loadCombination);
                return;
            }

            SetEquationToPdf(steelCalculation, document, loadCombination);
        }

        /// <summary>
        /// Builds the position label for a check. For example, with a sectional force at some X and
        /// a combination named "LC1", the result is "x = " plus X formatted by XAxesConverter, then
        /// ", LC1". With no combination or no name it is just the "x = …" part. Without a sectional
        /// force it is the combination name, or an empty string when there is no combination.
        /// </summary>
        internal static string GetLocationString(this ISteelCalculation model, LoadCombination LoadCombination)
        {
            // Any exception from the x-axis display conversion is swallowed, so a formatting
            // problem drops the position and falls through to the name-only result instead of
            // stopping the report.
            try
            {
                // The null-conditional chain treats a null model, section or sectional force the
                // same way: it skips to the name-only fallback below.
                if (model?.BeamSection?.SectionalForce != null)
                {
                    if (LoadCombination != null && LoadCombination.Name != null)
                        return $"x = {_unitService.XAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X)}, {LoadCombination.Name}";

                    return $"x = {_unitService.XAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X)}";
                }
            }
            catch
            {
                // Ignore conversion error
            }

            // If the combination exists but its Name is null, this returns null rather than an
            // empty string, so callers must handle both.
            if (LoadCombination != null) return LoadCombination.Name;
            return "";
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Dispatches on the runtime type of the calculation. Each case calls SetEquationToPdf on a
        /// variable typed as the matched class, so overload resolution picks the extension written
        /// for that check type rather than this ISteelCalculation method.
        /// </summary>
        private static void SetEquationToPdf(this ISteelCalculation steelCalculation, Document document, LoadCombination loadCombination)
        {
            // Cases are tested from top to bottom, and a base-class pattern also matches its
            // subclasses. A specific class must therefore stay above any base it derives from, as
            // ST1202_LTBGeneral does above ST_LTBBase. C# rejects a case that an earlier case
            // already covers, so moving a base-class pattern above its subclass stops the code
            // compiling.
            switch (steelCalculation)
            {
                case CS_BendingMomentBase CS_BendingMoment:
                    CS_BendingMoment.SetEquationToPdf(document, loadCombination);
                    break;
                case CS_ShearBase CS_Shear:
                    CS_Shear.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1034_ShearBuckling CS_ShearBuckingb:
                    CS_ShearBuckingb.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1040_Torsion CS_Torsion:
                    CS_Torsion.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1041_TorsionAndShear CS_TorsionWithShear:
                    CS_TorsionWithShear.SetEquationToPdf(document, loadCombination);
                    break;
                case CS_BendingAndShearBase CS_BendingWithShear:
                    CS_BendingWithShear.SetEquationToPdf(document, loadCombination);
                    break;
                case CS_ElasticStress_Base CS_ShearElasticStress:
                    CS_ShearElasticStress.SetEquationToPdf(document, loadCombination);
                    break;
                case ST1202_LTBGeneral ST_LateralTorsionalBucklin:
                    ST_LateralTorsionalBucklin.SetEquationToPdf(document, loadCombination);
                    break;
                case ST_LTBBase ST_LateralTorsionalBucklin1:
                    ST_LateralTorsionalBucklin1.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1000_Tension CS_Tension:
                    CS_Tension.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1060_BendingAndAxialForce CS_BendingWithAxial:
                    CS_BendingWithAxial.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1061_BendingAndAxialForce CS1061_BendingAndAxialForce1:
                    CS1061_BendingAndAxialForce1.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1062_BendingAndAxialForce CS1062_BendingAndAxialForce1:
                    CS1062_BendingAndAxialForce1.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1063_BiaxialBendingISections CS1063_BiaxialBendingISections1:
                    CS1063_BiaxialBendingISections1.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1065_BendingAndAxialForce CS1065_BendingAndAxialForce1:
                    CS1065_BendingAndAxialForce1.SetEquationToPdf(document, loadCombination);
                    break;
                case CS1070_BendingShearAndAxialForce CS_BendinAndAxial:
                    CS_BendinAndAxial.SetEquationToPdf(document, loadCombination);
                    break;
                case CS_CompressionBase CS_Compression:
                    CS_Compression.SetEquationToPdf(document, loadCombination);
                    break;
                case ST1320_BendingAndCompressionYAxis ST_BendingWithCompression:
                    ST_BendingWithCompression.SetEquationToPdf(document, loadCombination);
                    break;
                case ST1321_BendingAndCompressionZAxis ST1321_BendingAndCompressionZAxis1:
                    ST1321_BendingAndCompressionZAxis1.SetEquationToPdf(document, loadCombination);
                    break;
                case ST1330_LB_LTBGeneral ST_LateralTorsionalBucklin2:
                    ST_LateralTorsionalBucklin2.SetEquationToPdf(document, loadCombination);
                    break;
                case ST_BucklingBase ST_Buckling:
                    ST_Buckling.SetEquationToPdf(document, loadCombination);
                    break;
                case ST_TorsionalBucklingBase ST_TorsionalBuckling:
                    ST_TorsionalBuckling.SetEquationToPdf(document, loadCombination);
                    break;
                case SE_DeflectionBase SE_Deflection:
                    SE_Deflection.SetEquationToPdf(document, loadCombination);
                    break;
                case SE2010_NaturalFrequency SE_NaturalFrequencyBehavior:
                    SE_NaturalFrequencyBehavior.SetEquationToPdf(document, loadCombination);
                    break;

                // The FR-prefixed cases cover the checker types from the EN1993_1_2
                // Section4_2_3_Resistance namespaces; the cases above cover the EN1993_1_1
                // cross-section, buckling and SLS checkers.
                case FR_BendingMomentBase FR_BendingMoment:
                    FR_BendingMoment.SetEquationToPdf(document, loadCombination);
                    break;
                case FR_ShearBase FR_Shear:
                    FR_Shear.SetEquationToPdf(document, loadCombination);
                    break;
                case FR_TorsionBase fr_Torsion:
                    fr_Torsion.SetEquationToPdf(document, loadCombination);
                    break;
                case FR3041_TorsionAndShear FR_TorsionWithShear:
                    FR_TorsionWithShear.SetEquationToPdf(document, loadCombination);
                    break;
                case FR_ElasticStress_Base FR_ElasticStress:
                    FR_ElasticStress.SetEquationToPdf(document, loadCombination);
                    break;
                case FR_LTBBase FR_LateralTorsionalBuckling:
                    FR_LateralTorsionalBuckling.SetEquationToPdf(document, loadCombination);
                    break;
                case FR_BendingAndShearBase ST_BendingWithShear:
                    ST_BendingWithShear.SetEquationToPdf(document, loadCombination);
                    break;
                case FR_TensionBase ST_Tension:
                    ST_Tension.SetEquationToPdf(document, loadCombination);
                    break;
                case FR3320_BendingAndCompression fr_BendingWithCompressionYAxis:
                    fr_BendingWithCompressionYAxis.SetEquationToPdf(document, loadCombination);
                    break;
                case FR3321_BendingAndCompression_Class3 fr_BendingWithCompressionZAxis:
                    fr_BendingWithCompressionZAxis.SetEquationToPdf(document, loadCombination);
                    break;
                case FR3322_BendingAndCompression_Class4 fr_BendingAndCompressionClass4:
                    fr_BendingAndCompressionClass4.SetEquationToPdf(document, loadCombination);
                    break;
                case FR_BucklingBase fr_Buckling:
                    fr_Buckling.SetEquationToPdf(document, loadCombination);
                    break;
                case FR_CompressionBase fr_Compression:
                    fr_Compression.SetEquationToPdf(document, loadCombination);
                    break;


                // A calculation type with no case here still appears in the report, through a
                // generic block that shows its utilization equation without the detailed
                // derivation.
                default:
                    steelCalculation.SetDefaultFallBackDesignEquation(document, loadCombination);
                    break;
            }
        }

        /// <summary>
        /// Error block: a bold description, then a table row with the calculation's ErrorMessage on
        /// the left and the current utilization rendered as an equation on the right.
        /// </summary>
        private static void SetErrorDesignEquation(this ISteelCalculation model, MigraDocCore.DocumentObjectModel.Document document, LoadCombination loadCombination)
        {
            // The utilization is formatted through the shared UtilizationConverter, so it appears
            // in the same units and style as utilizations in the other blocks.
            var utilizationString = "u = " + DisplayStringHelpers.GetUtilizationString(model.Utilization, _unitService.UtilizationConverter);

            // EquationImage turns the "u = …" text into a MigraDoc image, which is placed into the
            // right-hand cell below.
            var equationImage = new EquationImage(utilizationString);
           

            // Relative widths of the text column and the equation column; the same 10 to 7 split
            // is used in the fallback block so both layouts match.
            var columnWidths = new double[] { 10, 7 };
            var equationTable = TableFactory.SetupStandardDesignEquationTable(columnWidths);


            // Only one row is added. Cell 0 holds the explanatory text and cell 1 holds the
            // equation image, centred horizontally and vertically so it lines up with text of any
            // length.
            var row = equationTable.AddRow();
            row.Cells[0].AddParagraph(model.ErrorMessage);
            row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[1].AddParagraph().Add(equationImage.MigraDocImage);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[1].VerticalAlignment = VerticalAlignment.Center;

            // The description paragraph is added before the table so it works as the heading of
            // the block; swapping these two lines would put the heading under its own table.
            document.LastSection.AddParagraph().AddFormattedText(model.Description, TextFormat.Bold);
            document.LastSection.Add(equationTable);

        }

        /// <summary>
        /// Fallback block for calculation types without a dedicated renderer. It has the same table
        /// layout as the error block, plus an optional location line between the heading and the
        /// table.
        /// </summary>
        private static void SetDefaultFallBackDesignEquation(this ISteelCalculation model, MigraDocCore.DocumentObjectModel.Document document, LoadCombination loadCombination)
        {
            // Location text comes from GetLocationString and can be empty or null when there is no
            // sectional force or combination name.
            var location = GetLocationString(model, loadCombination);
            // Unlike the error block, the equation here is the full LaTeX utilization expression
            // with results substituted, formatted through the UtilizationConverter.
            var latexEquation = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);

            var columnWidths = new double[] { 10, 7 };
            var equationTable = TableFactory.SetupStandardDesignEquationTable(columnWidths);

            var equationImage = new EquationImage(latexEquation);
            var row = equationTable.AddRow();
            // This fixed text tells the reader that only the utilization equation is shown for
            // this check type.
            row.Cells[0].AddParagraph("Calculation details not available");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[1].AddParagraph().Add(equationImage.MigraDocImage);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[1].VerticalAlignment = VerticalAlignment.Center;

            document.LastSection.AddParagraph().AddFormattedText(model.Description, TextFormat.Bold);

            // Skipping a null, empty or whitespace location avoids adding a blank paragraph
            // between the heading and the table.
            if(!string.IsNullOrWhiteSpace(location))
                document.LastSection.AddParagraph(location);
            document.LastSection.Add(equationTable);

        }
        #endregion
    }
}
