/*
 * Turns calculation results into rows of a MigraDoc document for the report.
 * SetRelevantEquationToPdf is the entry point: a calculation whose Calculated flag is false gets
 * an error row showing its ErrorMessage and utilization, and any other calculation goes to a type
 * switch. The switch hands each known calculation type to its own SetEquationToPdf overload. A
 * type with no matching case gets a generic row showing the utilization and, when one can be
 * built, its location text. The error and fallback paths share one layout: a bold description
 * paragraph, then a two-column table holding text on the left and an equation image on the right.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Concrete.Documentation.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_NaturalFrequency;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.AxialForce;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using GarveZa;

namespace BelveZa.Concrete.Documentation.Library.Extensions
{
    internal static class IConcreteCalculationExtensions
    {

        /// <summary>
        /// One UnitService instance, fetched once when the class is first used, supplies the
        /// converters for both x positions and utilization values, so every row in the report
        /// formats its numbers the same way.
        /// </summary>
        private static readonly UnitService _unitService = UnitService.GetInstance();

        /// <summary>
        /// Checks Calculated before dispatching because a calculation that did not finish has no
        /// results to draw; its ErrorMessage and Utilization are shown instead.
        /// </summary>
        internal static void SetRelevantEquationToPdf(this IConcreteCalculation concreteCalculation, Document document, LoadCombination loadCombination)
        {
            if (!concreteCalculation.Calculated)
            {
                SetErrorDesignEquation(concreteCalculation, document, loadCombination);
            }
            else
                SetEquationToPdf(concreteCalculation, document, loadCombination);

        }


        /// <summary>
        /// Builds the text that places a result along the member, for example "x = &lt;converted
        /// X&gt;, LC1" when a sectional force exists and the combination is named "LC1". Without a
        /// sectional force it falls back to the combination name alone, or an empty string when
        /// there is no combination.
        /// </summary>
        internal static string GetLocationString(this IConcreteCalculation model, LoadCombination LoadCombination)
        {
            // Any exception raised while reading the section or formatting X is swallowed, and
            // control falls through to the name-only result below.
            try
            {
                if (model?.BeamSection?.SectionalForce is not null)
                {

                    // A combination with a null name still gets the position text, but without the
                    // trailing comma and name.
                    if (LoadCombination != null &&
                        LoadCombination.Name != null)

                        return $"x = {_unitService.XAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X)}, {LoadCombination.Name}";

                    else
                        return $"x = {_unitService.XAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X)}";
                }
            }
            catch { }

            // Reached when the model, its BeamSection or its SectionalForce is null, or when
            // formatting threw. The name is returned as is and may be null, which callers must
            // handle.
            if (LoadCombination != null)
                return LoadCombination.Name;

            return "";

        }

        /// <summary>
        /// C# tests the cases from top to bottom and the first type that matches wins. The compiler
        /// rejects a case whose type is already covered by an earlier case, so any new subtype has
        /// to sit above its base class. Each case calls the SetEquationToPdf overload for its own
        /// static type, which is why every branch repeats the same call on a differently typed
        /// variable.
        /// </summary>
        private static void SetEquationToPdf(this IConcreteCalculation concreteCalculation, Document document, LoadCombination loadCombination)
        {
            switch (concreteCalculation)
            {

                #region Fire
                // Fire cases are listed as a group ahead of the general equations. When adding a
                // type, check whether it derives from any type listed here before choosing where
                // it goes.
                case Section6_2_2_WithoutStirrups_BiaxialShear_Fire vSurface:
                    vSurface.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_2_WithoutStirrups_Fire_Base vStandard:
                    vStandard.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_3_WithStirrups_BiaxialShear_Fire vSurface:
                    vSurface.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_3_WithStirrups_Fire_Base vStandard:
                    vStandard.SetEquationToPdf(document, loadCombination);

                    break;


                case Section6_2_3_WithStirrupsConcrete_BiaxialShear_Fire vSurface:
                    vSurface.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_3_WithStirrupsConcrete_Fire_Base vStandard:
                    vStandard.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_CombinedTorsionBending_Fire torsion:
                    torsion.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_CombinedTorsionShearStirrup_Fire stirrup:
                    stirrup.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_CombinedTorsionShearStirrupConcrete_Fire concrete:
                    concrete.SetEquationToPdf(document, loadCombination);

                    break;

                case CompressionCalculation_Fire compressionCalc:
                    compressionCalc.SetEquationToPdf(document, loadCombination);

                    break;

                case TensionCalculation_Fire tensionCalc:
                    tensionCalc.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_TorsionLongitudinal_Fire torLong:
                    torLong.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_TorsionStirrups_Fire torStirrup:
                    torStirrup.SetEquationToPdf(document, loadCombination);

                    break;
                #endregion

                #region Equations
                //Annex B
                case FigureB_2_BiaxialBendingAndAxialForce twoByThree:
                    // Annex B figure cases. Each gets its own overload, like every other branch.
                    twoByThree.SetEquationToPdf(document, loadCombination);

                    break;

                case FigureB_2_BiaxialBendingAndAxialForce_5_8_9 twoByThreeFurther:
                    twoByThreeFurther.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_CombinedTorsionBending torsion:
                    torsion.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_CombinedTorsionShearStirrup stirrup:
                    stirrup.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_CombinedTorsionShearStirrupConcrete concrete:
                    concrete.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_2_WithoutStirrups_Base vStandard:
                    vStandard.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_3_WithStirrups_BiaxialShear vSurface:
                    vSurface.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_3_WithStirrupsConcrete_BiaxialShear vSurface:
                    vSurface.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_2_WithoutStirrups_BiaxialShear vSurface:
                    vSurface.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_3_WithStirrups_Base vStandard:
                    vStandard.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_2_3_WithStirrupsConcrete_Base vStandard:
                    vStandard.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_TorsionLongitudinal torLong:
                    torLong.SetEquationToPdf(document, loadCombination);

                    break;

                case Section6_3_TorsionStirrups torStirrup:
                    torStirrup.SetEquationToPdf(document, loadCombination);

                    break;

                case TensionCalculation tensionCalc:
                    tensionCalc.SetEquationToPdf(document, loadCombination);

                    break;

                case CompressionCalculation compressionCalc:
                    compressionCalc.SetEquationToPdf(document, loadCombination);

                    break;

                case BiaxialBendingAndAxialForce BiaxialBendingAndAxialForce:
                    BiaxialBendingAndAxialForce.SetEquationToPdf(document, loadCombination);

                    break;

                case BiaxialBendingAndAxialForce_5_8_9 BiaxialBendingAndAxialForce_5_8_9:
                    BiaxialBendingAndAxialForce_5_8_9.SetEquationToPdf(document, loadCombination);

                    break;

                case BiaxialBendingAndAxialForceMinimumCapacity BiaxialBendingAndAxialForceMinimumCapacity:
                    BiaxialBendingAndAxialForceMinimumCapacity.SetEquationToPdf(document, loadCombination);

                    break;

                //SLS
                case Section7_3_4 SLSCrackControl:
                    // From here on, the cases are serviceability checks: crack control, natural
                    // frequency, deflection and stress limits.
                    SLSCrackControl.SetEquationToPdf(document, loadCombination);

                    break;

                case SLS_NaturalFrequency NaturalFrequency:
                    NaturalFrequency.SetEquationToPdf(document, loadCombination);

                    break;

                case SE_DeflectionBase SE_DeflectionBase:
                    SE_DeflectionBase.SetEquationToPdf(document, loadCombination);

                    break;

                case Section7_2 Section7_2:
                    Section7_2.SetEquationToPdf(document, loadCombination);

                    break;
                #endregion        

                // Catches every IConcreteCalculation type that has no case above, so an unlisted
                // type still shows up in the report instead of being skipped.
                default:
                    SetDefaultFallBackDesignEquation(concreteCalculation, document, loadCombination);
                    break;
            }
        }

        /// <summary>
        /// Lays out a failed calculation. The error message goes in the left cell, and the
        /// utilization, rendered as an equation image, goes in the right cell.
        /// </summary>
        private static void SetErrorDesignEquation(this IConcreteCalculation model, Document document, LoadCombination loadCombination)
        {
            // The utilization is converted with the shared converter before it is placed in the
            // equation string, so it follows the same unit settings as the other rows.
            string tex = "u =[red]" + _unitService.UtilizationConverter.GetDisplayString(model.Utilization);
            EquationImage equationImage = new(tex);

            // Two column widths give a two-cell row. The fallback below uses the same widths, so
            // both kinds of row line up in the document.
            double[] widths = { 10, 7 }; //// Create the widths of the different columns
            Table table = TableFactory.SetupStandardDesignEquationTable(widths);

            Row rowEquation = table.AddRow();
            rowEquation.Cells[0].AddParagraph(model.ErrorMessage);
            rowEquation.Cells[0].Format.Alignment = ParagraphAlignment.Left;

            rowEquation.Cells[1].AddParagraph().Add(equationImage.MigraDocImage);

            rowEquation.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            rowEquation.Cells[1].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;

            // Both paragraphs go into document.LastSection. The bold description is added first so
            // that it sits above its table.
            document.LastSection.AddParagraph().AddFormattedText(model.Description, TextFormat.Bold);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Draws the generic row for a calculated type that has no dedicated layout. It shows fixed
        /// placeholder text beside the calculation's own utilization equation.
        /// </summary>
        private static void SetDefaultFallBackDesignEquation(this IConcreteCalculation model, Document document, LoadCombination loadCombination)
        {

            // GetLocationString never throws, because it catches internally. Its result can be
            // empty or null, which the check below covers.
            string locationText = model.GetLocationString(loadCombination);
            string tex = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);
            double[] widths = { 10, 7 }; //// Create the widths of the different columns
            Table table = TableFactory.SetupStandardDesignEquationTable(widths);

            EquationImage rcEquationImage = new(tex);
            Row rowEquation = table.AddRow();
            rowEquation.Cells[0].AddParagraph("Calculation details not available");
            rowEquation.Cells[0].Format.Alignment = ParagraphAlignment.Left;

            rowEquation.Cells[1].AddParagraph().Add(rcEquationImage.MigraDocImage);

            rowEquation.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            rowEquation.Cells[1].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;

            document.LastSection.AddParagraph().AddFormattedText(model.Description, TextFormat.Bold);

            // The location paragraph is written only when there is real text, so a missing or
            // blank location adds no empty line between the description and the table.
            if (!string.IsNullOrWhiteSpace(locationText))
                document.LastSection.AddParagraph(locationText);


            document.LastSection.Add(table);
        }
    }
}
