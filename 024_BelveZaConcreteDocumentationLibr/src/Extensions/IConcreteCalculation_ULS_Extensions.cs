/*
 * Renders ultimate-limit-state check results for concrete members into a MigraDoc document. There
 * is one SetEquationToPdf overload for each calculation model type. Each overload asks its model
 * for LaTeX strings with results, formatted through the shared unit converters, and turns them
 * into EquationImage objects laid out in TableFactory tables. It then appends content to the
 * document's last section in a fixed order: a Heading4 paragraph holding the model description, a
 * paragraph locating the sectional forces for the given load combination, and then the tables. The
 * heading and location paragraphs are marked KeepWithNext so they stay on the page with what
 * follows. The bending overloads also draw neutral-axis, strain and stress canvases and embed them
 * as images.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Documentation.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear;
using BelveZa.Library.Models;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using System;
using System.Windows.Controls;

namespace BelveZa.Concrete.Documentation.Library.Extensions
{
    /// <summary>
    /// The overloads are extension methods, so the compiler chooses one by the static type of the
    /// model expression. A model held in a variable typed as a base class gets the base-class
    /// overload, not the one for its runtime type.
    /// </summary>
    internal static class IConcreteCalculation_ULS_Extensions
    {
        #region Private Fields

        /// <summary>
        /// A single instance from GetInstance supplies every converter used below. Units and number
        /// formatting in the document therefore follow however that instance is configured when
        /// each method runs.
        /// </summary>
        private static readonly BelveZa.Concrete.Documentation.Library.Services.UnitService _unitService = BelveZa.Concrete.Documentation.Library.Services.UnitService.GetInstance();
        private static readonly DrawingServices _drawingServices = new();

        #endregion Private Fields

        #region Internal Methods

        /// <summary>
        /// Writes the combined torsion and bending check as a single row: the reduced bending
        /// resistance on the left and the utilization equation on the right.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_CombinedTorsionBending model, Document document, LoadCombination loadCombination)
        {
            
            // The utilization equation is rendered with its computed values, formatted by the
            // utilization converter.
            string equationResultStr = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            // Unlike the other rows, this one is not taken from an equation object. It is a fixed
            // LaTeX label followed by MRd_Reduced formatted by the bending-moment converter.
            string tRdsStr = "M_{Rd},_{Reduced} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MRd_Reduced);

            EquationImage equationRdsImage = new(tRdsStr);
            EquationImage equationResultImage = new(equationResultStr);

            // Most overloads in this class use the widths 5, 7 and 5. Passing null in the second
            // position leaves the middle slot empty between the resistance and the utilization.
            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);

            // The null arguments leave the second and fourth positions of the row empty. Only the
            // reduced capacity and the utilization appear.
            table.AddTableRowWithImages(equationRdsImage, null, equationResultImage, null);

            // The heading must be added before the location paragraph and the table. KeepWithNext
            // on it only ties it to whatever is added to the section next.
            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            // CustomParagraph wraps the model's location text in a MigraDoc Paragraph. For this
            // model the text uses the x-axis, bending-moment and force converters.
            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            // The location paragraph goes in before the table, so its KeepWithNext keeps it on the
            // same page as the table.
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Writes the torsion-with-shear-stirrup interaction over two rows. The first row holds the
        /// Eq6_8 shear resistance alone. The second holds the stirrup torsion resistance next to
        /// the Eq6_29 utilization.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_CombinedTorsionShearStirrup model, Document document, LoadCombination loadCombination)
        {

            string equationResultStr = model.Eq6_29.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string systemUtilizationString1 = model.Eq6_8_VRds.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            string systemUtilizationString2 = model.Section6_3.GetTRdsEquationLatexStringWithResults(_unitService.BendingMomentConverter);

            EquationImage rho2Image = new(systemUtilizationString1);
            EquationImage tRdsImage = new(systemUtilizationString2);
            EquationImage equationResultImage = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);

            // A row with only its first position filled, so that the utilization lines up with the
            // torsion resistance in the next row.
            table.AddTableRowWithImages(rho2Image, null, null, null);            
            table.AddTableRowWithImages(tRdsImage, null, equationResultImage, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            // This overload and the next add a line break after the location text, which puts
            // extra space before the table.
            locationString.AddLineBreak();
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Same two-row layout as the stirrup overload above, but built from the Eq6_9 shear
        /// resistance and the maximum torsion resistance, with Eq6_29 as the utilization.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_CombinedTorsionShearStirrupConcrete model, Document document, LoadCombination loadCombination)
        {

            string equationResultStr = model.Eq6_29.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string systemUtilizationString1 = model.Eq6_9_VRdMax.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            string systemUtilizationString2 = model.Section6_3.GetTRdMaxEquationLatexStringWithResults(BelveZa.Concrete.DesktopUI.Library.Services.UnitService.BendingMomentConverter);


            EquationImage rho2Image = new(systemUtilizationString1);
            EquationImage tRdsImage = new(systemUtilizationString2);
            EquationImage equationResultImage = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);

            table.AddTableRowWithImages(rho2Image, null, null, null);            
            table.AddTableRowWithImages(tRdsImage, null, equationResultImage, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            locationString.AddLineBreak();
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Writes a single-axis shear check with stirrups: the Eq6_8 resistance and the shear
        /// utilization share one row.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_2_3_WithStirrups_Base model, Document document, LoadCombination loadCombination)
        {
            var equationResultStr = model.Eq_ShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string equationResultString1 = model.Eq6_8.GetEquationLatexStringWithResults(_unitService.ForceConverter);

            EquationImage rho2Image = new(equationResultString1);
            EquationImage equationResultImage = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);

            table.AddTableRowWithImages(rho2Image, null, equationResultImage, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            // The location text for shear models takes only the x-axis and force converters; no
            // moment converter is passed.
            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Same layout as the Eq6_8 stirrup overload, but built from the Eq6_9 resistance equation.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_2_3_WithStirrupsConcrete_Base model, Document document, LoadCombination loadCombination)
        {
            var equationResultStr = model.Eq_ShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string equationResultString1 = model.Eq6_9.GetEquationLatexStringWithResults(_unitService.ForceConverter);

            EquationImage rho2Image = new(equationResultString1);
            EquationImage equationResultImage = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);

            table.AddTableRowWithImages(rho2Image, null, equationResultImage, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Writes a single-axis shear check without stirrups over two rows: Eq6_2a alone, then
        /// Eq6_2b beside the utilization. After the table it may add an arch-effect note.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_2_2_WithoutStirrups_Base model, Document document, LoadCombination loadCombination)
        {

            string equationResultStr = model.Eq_ShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string rho1Str = model.Eq6_2a.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            string rho2Str = model.Eq6_2b.GetEquationLatexStringWithResults(_unitService.ForceConverter);

            EquationImage rho1Image = new(rho1Str);
            EquationImage rho2Image = new(rho2Str);
            EquationImage equationResultImage = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);
            // KeepTogether stops MigraDoc from splitting the two equation rows across a page
            // break.
            table.KeepTogether = true;

            table.AddTableRowWithImages(rho1Image, null, null, null);
            table.AddTableRowWithImages(rho2Image, null, equationResultImage, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);

            // Only models that also implement the DKNA interface get the arch-effect note. It is
            // added after the table as an unstyled paragraph.
            if (model is ISection6_2_2_WithoutStirrups_DKNA stirrup_wo_DKNA)
            {
                string archEffectText = stirrup_wo_DKNA.GetArchEffectBetaString(_unitService.XAxesConverter);

                // A null, empty or whitespace-only result is skipped, so no blank paragraph is
                // written.
                if (!string.IsNullOrWhiteSpace(archEffectText))
                {
                    document.LastSection.AddParagraph(archEffectText);
                }
            }
        }

        /// <summary>
        /// Writes biaxial shear with stirrups. The y-axis and z-axis sub-models each give their
        /// Eq6_8 resistance, and the combined biaxial utilization is placed beside the z row.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_2_3_WithStirrups_BiaxialShear model, Document document, LoadCombination loadCombination)
        {
            var equationResultStr = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            // The extra "y" or "z" argument is passed to the equation formatter so the two
            // otherwise identical equations can be told apart.
            string rho1Str = model.Section6_2_3_WithStirrups_YAxis.Eq6_8.GetEquationLatexStringWithResults(_unitService.ForceConverter, "y");
            string rho2Str = model.Section6_2_3_WithStirrups_ZAxis.Eq6_8.GetEquationLatexStringWithResults(_unitService.ForceConverter, "z");

            EquationImage rho1Image = new(rho1Str);
            EquationImage rho2Image = new(rho2Str);
            EquationImage equationResultImage = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);

            table.AddTableRowWithImages(rho1Image, null, null, null);
            table.AddTableRowWithImages(rho2Image, null, equationResultImage, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Same biaxial layout as the overload above, taken from the Eq6_9 equations of the y and z
        /// sub-models.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_2_3_WithStirrupsConcrete_BiaxialShear model, Document document, LoadCombination loadCombination)
        {
            var equationResultStr = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string rho1Str = model.Section6_2_3_WithStirrupsConcrete_YAxis.Eq6_9.GetEquationLatexStringWithResults(_unitService.ForceConverter, "y");
            string rho2Str = model.Section6_2_3_WithStirrupsConcrete_ZAxis.Eq6_9.GetEquationLatexStringWithResults(_unitService.ForceConverter, "z");

            EquationImage rho1Image = new(rho1Str);
            EquationImage rho2Image = new(rho2Str);
            EquationImage equationResultImage = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);

            table.AddTableRowWithImages(rho1Image, null, null, null);
            table.AddTableRowWithImages(rho2Image, null, equationResultImage, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Writes biaxial shear without stirrups as four rows in this order: y Eq6_2a, y Eq6_2b, z
        /// Eq6_2a, z Eq6_2b. The biaxial utilization is placed beside the last row.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_2_2_WithoutStirrups_BiaxialShear model, Document document, LoadCombination loadCombination)
        {
            var equationResultStr = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string rho1Str = model.Section6_2_2_WithoutStirrups_YAxis.Eq6_2a.GetEquationLatexStringWithResults(_unitService.ForceConverter, "y");
            string rho2Str = model.Section6_2_2_WithoutStirrups_YAxis.Eq6_2b.GetEquationLatexStringWithResults(_unitService.ForceConverter, "y");
            string rho3Str = model.Section6_2_2_WithoutStirrups_ZAxis.Eq6_2a.GetEquationLatexStringWithResults(_unitService.ForceConverter, "z");
            string rho4Str = model.Section6_2_2_WithoutStirrups_ZAxis.Eq6_2b.GetEquationLatexStringWithResults(_unitService.ForceConverter, "z");

            EquationImage rho1Image = new(rho1Str);
            EquationImage rho2Image = new(rho2Str);
            EquationImage rho3Image = new(rho3Str);
            EquationImage rho4Image = new(rho4Str);
            EquationImage equationResultImage = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);
            // With four rows this table is the tallest in the class. KeepTogether moves it whole
            // to the next page rather than splitting it.
            table.KeepTogether = true;

            table.AddTableRowWithImages(rho1Image, null, null, null);
            table.AddTableRowWithImages(rho2Image, null, null, null);
            table.AddTableRowWithImages(rho3Image, null, null, null);
            table.AddTableRowWithImages(rho4Image, null, equationResultImage, null);


            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);

            // Unlike the single-axis overload, this note also requires Beta above 1. A Beta of 1.0
            // therefore prints no note, even when the arch-effect text is not empty.
            if (model is ISection6_2_2_WithoutStirrups_DKNA stirrup_wo_DKNA && stirrup_wo_DKNA.Beta > 1)
            {
                string archEffectText = stirrup_wo_DKNA.GetArchEffectBetaString(_unitService.XAxesConverter);

                if(!string.IsNullOrWhiteSpace(archEffectText))
                {
                    document.LastSection.AddParagraph(archEffectText);
                }
            }
        }

        /// <summary>
        /// Writes the longitudinal torsion check as one row: the torsion resistance and the torsion
        /// utilization. The inner braces only open a scope.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_TorsionLongitudinal model, Document document, LoadCombination loadCombination)
        {
            {
                var equationResultStr = model.Eq_TorsionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

                string equationResultString1 = model.GetTRdEquationLatexStringWithResults(_unitService.BendingMomentConverter);

                EquationImage equationResultImage1 = new(equationResultString1);
                EquationImage equationResultImage = new(equationResultStr);

                Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);

                table.AddTableRowWithImages(equationResultImage1, null, equationResultImage, null);

                document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

                // The location text for this model uses the x-axis and bending-moment converters.
                Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter)).Paragraph;
                locationString.Format.KeepWithNext = true;

                document.LastSection.Add(locationString);
                document.LastSection.Add(table);
            }
        }

        /// <summary>
        /// Writes the torsion check with stirrups as two tables. The first holds the stirrup and
        /// maximum torsion resistances with the utilization. The second holds the factors A_sw, ν
        /// and α_cw as text.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_TorsionStirrups model, Document document, LoadCombination loadCombination)
        {
            {
                string equationResultStr = model.Eq_TorsionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                string tRdsStr = model.GetTRdsEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                string tRdsMaxStr = model.GetTRdMaxEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                // A_sw is built by hand from the Asw value carried on the Eq_TRd equation,
                // formatted by the area converter.
                string aswStr = "A_{sw} = " + _unitService.AreaConverter.GetDisplayString(model.Eq_TRd.Asw);
                // "n3" gives three decimals with group separators in the current culture: a nu of
                // 0.5284 prints as "0.528". Three spaces then separate it from the equation text
                // of Eq6_6N.
                string nuStr = "ν = " + model.Eq6_30.nu.ToString("n3") + "   " + model.Eq6_30.Eq6_6N.Equation;
                // In the interpolated verbatim string, the doubled braces produce literal braces,
                // giving the LaTeX subscript α_{cw}. "n2" prints 1 as "1.00".
                string alphaCwStr = @$"α_{{cw}} = " + model.Eq6_30.Alpha_cw.ToString("n2");

                EquationImage equationResultImage2 = new(tRdsStr);
                EquationImage equationResultImage3 = new(tRdsMaxStr);
                EquationImage equationResultImage = new(equationResultStr);

                Table table = TableFactory.SetupStandardDesignEquationTable([5, 7, 5]);
                // KeepTogether keeps both resistance rows on one page.
                table.KeepTogether = true;

                // The first row shows the stirrup torsion resistance alone. The maximum torsion
                // resistance and the utilization share the second row.
                table.AddTableRowWithImages(equationResultImage2, null, null, null);
                table.AddTableRowWithImages(equationResultImage3, null, equationResultImage, null);

                // The factor table uses four columns with widths 3, 5.5, 3 and 5.5. Only the first
                // three are filled.
                Table factorsTab = TableFactory.SetupStandardDesignEquationTable([3, 5.5, 3, 5.5]);

                // Factors are placed as text paragraphs, not equation images. The trailing null
                // leaves the fourth column empty.
                factorsTab.AddTableRowWithImagesOrParagraph([
                    new CustomParagraph(aswStr).Paragraph,
                    new CustomParagraph(nuStr).Paragraph,
                    new CustomParagraph(alphaCwStr).Paragraph,
                    null]);

                document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

                Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter)).Paragraph;
                locationString.Format.KeepWithNext = true;

                // The order is location, resistance table, then factor table, so the factors print
                // below the equations.
                document.LastSection.Add(locationString);
                document.LastSection.Add(table);
                document.LastSection.Add(factorsTab);
            }
        }

        /// <summary>
        /// Writes the compression capacity check. The wider first column, width 7, holds the N_Rd
        /// equation and the utilization sits in the last column.
        /// </summary>
        internal static void SetEquationToPdf(this CompressionCalculation model, Document document, LoadCombination loadCombination)
        {
            var equationResultStr = model.Eq_AxialForceUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string equationResultString = model.Eq_NRdCompression.GetEquationLatexStringWithResults(_unitService.ForceConverter);

            EquationImage equationResultImage = new(equationResultString);
            EquationImage equationResultImage2 = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([7, 5, 5]);
            table.KeepTogether = true;

            table.AddTableRowWithImages(equationResultImage, null, equationResultImage2, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Writes the tension capacity check with the same one-row layout as the compression
        /// overload, using the tension resistance equation.
        /// </summary>
        internal static void SetEquationToPdf(this TensionCalculation model, Document document, LoadCombination loadCombination)
        {
            var equationResultStr = model.Eq_AxialForceUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string equationResultString = model.Eq_NRdTension.GetEquationLatexStringWithResults(_unitService.ForceConverter);

            EquationImage equationResultImage = new(equationResultString);
            EquationImage equationResultImage2 = new(equationResultStr);

            Table table = TableFactory.SetupStandardDesignEquationTable([7, 5, 5]);
            table.KeepTogether = true;

            table.AddTableRowWithImages(equationResultImage, null, equationResultImage2, null);

            document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

            Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
            locationString.Format.KeepWithNext = true;
            document.LastSection.Add(locationString);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Writes combined biaxial bending and axial force. It adds a row of section drawings, an
        /// equation row with the resulting moment, M_Rd and the utilization, and a row of
        /// neutral-axis depth, angle and concrete strain.
        /// </summary>
        internal static void SetEquationToPdf(this BiaxialBendingAndAxialForce model, Document document, LoadCombination loadCombination)
        {
            {
                var equationResultStr = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

                string equationResultString1 = model.ResultingMomentEquation.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                // M_Rd is built by hand from the model value and the bending-moment converter, not
                // from an equation object.
                string equationResultString2 = "M_{Rd}=" + _unitService.BendingMomentConverter.GetDisplayString(model.MRd);

                EquationImage equationResultImage1 = new(equationResultString1);
                EquationImage equationResultImage2 = new(equationResultString2);
                EquationImage equationResultImage = new(equationResultStr);

                Table table = TableFactory.SetupStandardDesignEquationTable([7, 5, 5]);
                table.KeepTogether = true;

                // All three images share one row: resulting moment, resistance, then utilization.
                table.AddTableRowWithImages(equationResultImage1, equationResultImage2, equationResultImage, null);

                // One height limit is passed to all three canvas methods, so the three drawings
                // are made against the same maximum.
                double maxHeight = 240;

                Canvas neutralAxisCanvas = model.ConcreteSectionCalculator.GetNeutralAxisCanvas(model.ConcreteSection, maxHeight);
                Canvas strainCanvas = model.ConcreteSectionCalculator.GetStrainCanvas(maxHeight);
                Canvas stressCanvas = model.ConcreteSectionCalculator.GetStressCanvas(maxHeight);

                // The fourth column, width 2, stays empty; only the first three cells receive
                // drawings.
                Table canvasTab = TableFactory.SetupStandardDesignEquationTable([5, 5, 5, 2]);
                canvasTab.KeepTogether = true;
                Row canvasRow = canvasTab.AddRow();

                // Each canvas is turned into image data at a width of 5.0cm, which
                // GetMigradocImage then hands to MigraDoc.
                ImageData neutralAxisImageData = new(neutralAxisCanvas, "5.0cm");
                ImageData strainImageData = new(strainCanvas, "5.0cm");
                ImageData stressImageData = new(stressCanvas, "5.0cm");

                canvasRow.Cells[0].AddParagraph().Add(neutralAxisImageData.GetMigradocImage());
                canvasRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                canvasRow.Cells[0].VerticalAlignment = VerticalAlignment.Center;

                canvasRow.Cells[1].AddParagraph().Add(strainImageData.GetMigradocImage());
                canvasRow.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                canvasRow.Cells[1].VerticalAlignment = VerticalAlignment.Center;

                canvasRow.Cells[2].AddParagraph().Add(stressImageData.GetMigradocImage());
                // The stress drawing is right-aligned in its cell, while the other two are
                // left-aligned.
                canvasRow.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                canvasRow.Cells[2].VerticalAlignment = VerticalAlignment.Center;

                // The capacity table uses widths 4, 4, 4 and 5. Cell 0 gets the neutral-axis
                // depth, cell 1 the angle when shown, and cell 2 the concrete strain text.
                Table capacityTab = TableFactory.SetupStandardDesignEquationTable([4, 4, 4, 5]);
                capacityTab.KeepTogether = true;
                Row capacityRow = capacityTab.AddRow();

                capacityRow.Cells[0].AddParagraph("x=" + _unitService.GeometryConverter.GetDisplayString(model.ConcreteSectionCalculator.GetNeutralAxisDepth()));
                capacityRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                capacityRow.Cells[0].VerticalAlignment = VerticalAlignment.Center;

                // Rounding to two decimals happens before the comparison below. An angle of
                // 179.996 becomes 180 and is treated as 180.
                double neutralAxisAngle = Math.Round(model.ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees(), 2);

                // Angles of 0, 180 or -180 print no angle text, which leaves cell 1 empty. Any
                // other rounded value, such as 37.5, is printed.
                if (neutralAxisAngle != 0 && neutralAxisAngle != 180 && neutralAxisAngle != -180)
                {
                    capacityRow.Cells[1].AddParagraph($"Neutral axis angle={_unitService.RelativeDeflectionConverter.GetDisplayDouble(neutralAxisAngle)}°");
                    capacityRow.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                    capacityRow.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                }

                // The strain text is wrapped in a CustomParagraph and added without any alignment
                // settings on the cell.
                capacityRow.Cells[2].Add(new CustomParagraph(model.ConcreteSectionCalculator.GetEpsilonCText()).Paragraph);

                document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

                Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph;
                locationString.Format.KeepWithNext = true;
                document.LastSection.Add(locationString);


                // Order in the section: location, drawings, equation table, capacity table. The
                // drawings come before the equations, unlike the non-bending overloads.
                document.LastSection.Add(canvasTab);
                document.LastSection.Add(table);
                document.LastSection.Add(capacityTab);

                // The minimum-capacity note is only written when the model provides non-blank
                // text. Its KeepWithNext ties it to whatever is added to the section after this
                // method returns.
                if (!string.IsNullOrWhiteSpace(model.MinimumCapacityString))
                {
                    Paragraph minCapacityString = new CustomParagraph(model.MinimumCapacityString).Paragraph;
                    minCapacityString.Format.KeepWithNext = true;
                    document.LastSection.Add(minCapacityString);
                }
            }
        }

        /// <summary>
        /// Writes the biaxial bending check with utilization Eq5_39. It uses two rows of capacity
        /// text and two drawing tables, one from the pure My calculator and one from the pure Mz
        /// calculator.
        /// </summary>
        internal static void SetEquationToPdf(this BiaxialBendingAndAxialForce_5_8_9 model, Document document, LoadCombination loadCombination)
        {
            {
                var equationResultStr = model.Eq_5_39CombinedBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

                EquationImage equationResultImage = new(equationResultStr);

                Table table = TableFactory.SetupStandardDesignEquationTable([7, 5, 5]);
                table.KeepTogether = true;
                // The row is created with only the utilization image in the third position. The
                // first two cells are filled below with text paragraphs for M_y,Rd and M_z,Rd.
                var row0 = table.AddTableRowWithImages(null, null, equationResultImage, null);
                row0.Cells[0].Add(new CustomParagraph("M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MyRd)).Paragraph);
                row0.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row0.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                row0.Cells[1].Add(new CustomParagraph("M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MzRd)).Paragraph);
                row0.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                row0.Cells[1].VerticalAlignment = VerticalAlignment.Center;


                var row1 = table.AddRow();
                // The second row is added first, and then cell 2 of the first row is merged down
                // by one. The utilization image therefore spans both capacity rows.
                row0.Cells[2].MergeDown = 1;
                row1.Cells[0].Add(new CustomParagraph("N_{Rd} = " + _unitService.ForceConverter.GetDisplayString(model.NRd)).Paragraph);
                row1.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row1.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                // "N2" prints the exponent a with two decimals: 1.5 becomes "1.50". It uses a
                // plain paragraph, not a CustomParagraph.
                row1.Cells[1].AddParagraph("a = " + model.a.ToString("N2"));
                row1.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                row1.Cells[1].VerticalAlignment = VerticalAlignment.Center;

                double maxHeight = 240;

                // These three drawings come from the calculator for pure bending about y.
                Canvas neutralAxisCanvasMy = model.ConcreteSectionCalculatorPureMy.GetNeutralAxisCanvas(model.ConcreteSection, maxHeight);
                Canvas strainCanvasMy = model.ConcreteSectionCalculatorPureMy.GetStrainCanvas(maxHeight);
                Canvas stressCanvasMy = model.ConcreteSectionCalculatorPureMy.GetStressCanvas(maxHeight);

                // These three drawings come from the calculator for pure bending about z, despite
                // the Nz suffix in the variable names.
                Canvas neutralAxisCanvasNz = model.ConcreteSectionCalculatorPureMz.GetNeutralAxisCanvas(model.ConcreteSection, maxHeight);
                Canvas strainCanvasNz = model.ConcreteSectionCalculatorPureMz.GetStrainCanvas(maxHeight);
                Canvas stressCanvasNz = model.ConcreteSectionCalculatorPureMz.GetStressCanvas(maxHeight);

                Table canvasTable1 = TableFactory.SetupStandardDesignEquationTable([5, 5, 5, 2]);
                canvasTable1.KeepTogether = true;
                Row canvasRow1 = canvasTable1.AddRow();

                ImageData neutralAxisImageDataMy = new(neutralAxisCanvasMy, "5.0cm");
                ImageData strainImageDataMy = new(strainCanvasMy, "5.0cm");
                ImageData stressImageDataMy = new(stressCanvasMy, "5.0cm");

                canvasRow1.Cells[0].AddParagraph().Add(neutralAxisImageDataMy.GetMigradocImage());
                canvasRow1.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                canvasRow1.Cells[0].VerticalAlignment = VerticalAlignment.Center;

                canvasRow1.Cells[1].AddParagraph().Add(strainImageDataMy.GetMigradocImage());
                canvasRow1.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                canvasRow1.Cells[1].VerticalAlignment = VerticalAlignment.Center;

                canvasRow1.Cells[2].AddParagraph().Add(stressImageDataMy.GetMigradocImage());
                canvasRow1.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                canvasRow1.Cells[2].VerticalAlignment = VerticalAlignment.Center;

                // The second drawing table repeats the first table's layout and alignment for the
                // z-axis drawings.
                Table canvasTable2 = TableFactory.SetupStandardDesignEquationTable([5, 5, 5, 2]);
                canvasTable2.KeepTogether = true;
                Row canvasRow2 = canvasTable2.AddRow();

                ImageData neutralAxisImageDataNz = new(neutralAxisCanvasNz, "5.0cm");
                ImageData strainImageDataNz = new(strainCanvasNz, "5.0cm");
                ImageData stressImageDataNz = new(stressCanvasNz, "5.0cm");

                canvasRow2.Cells[0].AddParagraph().Add(neutralAxisImageDataNz.GetMigradocImage());
                canvasRow2.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                canvasRow2.Cells[0].VerticalAlignment = VerticalAlignment.Center;

                canvasRow2.Cells[1].AddParagraph().Add(strainImageDataNz.GetMigradocImage());
                canvasRow2.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                canvasRow2.Cells[1].VerticalAlignment = VerticalAlignment.Center;

                canvasRow2.Cells[2].AddParagraph().Add(stressImageDataNz.GetMigradocImage());
                canvasRow2.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                canvasRow2.Cells[2].VerticalAlignment = VerticalAlignment.Center;

                document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

                Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph;
                locationString.Format.KeepWithNext = true;
                document.LastSection.Add(locationString);

                // Order in the section: location, the y drawings, the z drawings, then the
                // capacity and utilization table.
                document.LastSection.Add(canvasTable1);
                document.LastSection.Add(canvasTable2);
                document.LastSection.Add(table);

                if (!string.IsNullOrWhiteSpace(model.MinimumCapacityString))
                {
                    Paragraph minCapacityString = new CustomParagraph(model.MinimumCapacityString).Paragraph;
                    minCapacityString.Format.KeepWithNext = true;
                    document.LastSection.Add(minCapacityString);
                }
            }
        }

        /// <summary>
        /// Writes the minimum-capacity bending check as a three-row table. Row 1 shows the minimum
        /// design moments, row 2 the positive resistances and row 3 the negative resistances, and
        /// the utilization is merged across rows 2 and 3.
        /// </summary>
        internal static void SetEquationToPdf(this BiaxialBendingAndAxialForceMinimumCapacity model, Document document, LoadCombination loadCombination)
        {
            {
                string equationResultStr = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

                EquationImage equationResultImage = new(equationResultStr);

                Table table = TableFactory.SetupStandardDesignEquationTable([7, 5, 5]);
                table.KeepTogether = true;
                Row row = table.AddRow();
                // The minimum design moments are read from the Loads of the positive-direction
                // calculators, not from a separate property.
                AddTextToCellLeftCenterAligned(row.Cells[0], "M_{y,Ed,min}=" + _unitService.BendingMomentConverter.GetDisplayString(model.ConcreteSectionCalculatorMyPos.Loads.MTotal));
                AddTextToCellLeftCenterAligned(row.Cells[1], "M_{z,Ed,min}=" + _unitService.BendingMomentConverter.GetDisplayString(model.ConcreteSectionCalculatorMzPos.Loads.MTotal));

                // The utilization goes in the third position of the second row. Its first two
                // cells then get the positive resistances.
                Row row2 = table.AddTableRowWithImages(null, null, equationResultImage, null);
                // Positive resistances are the MTotal of the reactions from the positive-direction
                // calculators.
                AddTextToCellLeftCenterAligned(row2.Cells[0], "M_{y,Rd,pos}=" + _unitService.BendingMomentConverter.GetDisplayString(model.ConcreteSectionCalculatorMyPos.GetReactions().MTotal));
                AddTextToCellLeftCenterAligned(row2.Cells[1], "M_{z,Rd,pos}=" + _unitService.BendingMomentConverter.GetDisplayString(model.ConcreteSectionCalculatorMzPos.GetReactions().MTotal));

                Row row3 = table.AddRow();
                // Merging row 2's third cell down by one, after row 3 exists, lets the utilization
                // image span both resistance rows.
                row2.Cells[2].MergeDown = 1;
                // The sign is flipped before formatting. A reaction MTotal of -150 in the
                // negative-direction calculator is shown as 150.
                AddTextToCellLeftCenterAligned(row3.Cells[0], "M_{y,Rd,neg}=" + _unitService.BendingMomentConverter.GetDisplayString(-model.ConcreteSectionCalculatorMyNeg.GetReactions().MTotal));
                AddTextToCellLeftCenterAligned(row3.Cells[1], "M_{z,Rd,neg}=" + _unitService.BendingMomentConverter.GetDisplayString(-model.ConcreteSectionCalculatorMzNeg.GetReactions().MTotal));

                document.LastSection.AddParagraph(model.Description, "Heading4").Format.KeepWithNext = true;

                Paragraph locationString = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter)).Paragraph;
                locationString.Format.KeepWithNext = true;
                document.LastSection.Add(locationString);
                document.LastSection.Add(table);
            }
        }

        /// <summary>
        /// Adds text to a table cell, left and center aligned.
        /// </summary>
        private static void AddTextToCellLeftCenterAligned(Cell cell, string text)
        {
            // The paragraph is added first, and then left alignment and vertical centring are set
            // on the cell. This is the same pattern written out inline in the overloads above.
            cell.Add(new CustomParagraph(text).Paragraph);
            cell.Format.Alignment = ParagraphAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
        }

        #endregion Internal Methods
    }
}
