/*
 * Renders fire-situation steel resistance checks into a MigraDoc document as small report blocks,
 * each with a description heading, a line of design forces with their location for the load
 * combination, and a table of equation images. Most overloads of SetEquationToPdf follow the same
 * path. They ask the model and its equation objects for LaTeX strings with results, formatted
 * through the shared UnitService converters. They wrap each string in an EquationImage, lay the
 * images out in a table from TableFactory, and append heading, text paragraph and table to the
 * document's last section in that order. The lateral-torsional buckling and buckling overloads
 * write only a message from the model when it reports that it is not prone to that failure mode.
 * Each call only appends, so calling order decides the order of blocks in the report.
 */
using System;
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.Documentation.Library.Settings;
using BelveZa.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;

namespace BelveZa.Steel.Documentation.Library.Extensions
{
    /// <summary>
    /// All members are extension methods sharing one UnitService instance. C# overload resolution
    /// picks the SetEquationToPdf overload from the compile-time type of the model, so a variable
    /// typed as a more general type reaches only an overload for that type.
    /// </summary>
    internal static class ISteelCalculation_Fire_Extensions
    {
        // Static instance of UnitService for consistent unit conversions
        private static readonly Services.UnitService _unitService = Services.UnitService.GetInstance();

        /// <summary>
        /// Bending moment check: the three cells show the inner moment resistance for the concrete
        /// resistance type, the overall moment resistance and the utilization. Every append goes
        /// through document.LastSection, so the document must already hold a section.
        /// </summary>
        internal static void SetEquationToPdf(this FR_BendingMomentBase model, Document document, LoadCombination LoadCombination)
        { 
            // The force line is M_Ed from the section's sectional force, formatted by the bending
            // moment converter, followed by the model's location string for this load combination.
            string utilization_Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd)}, {model.GetLocationString(LoadCombination)}";
            // The utilization equation is formatted with the utilization converter, while the
            // resistance equations use the bending moment converter so their results carry moment
            // units.
            string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string eq6_6 = model.Eq_MomentResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            string eq6_9 = "";
            // The inner equation sits on a different property for each resistance type
            // (Eq6_14_McRd, Eq6_15_McRd or Eq6_13_McRd), so the type is matched and cast. If
            // Eq_MomentResistance is none of the three, eq6_9 keeps its initial value and that is
            // what the first image gets.
            switch(model.Eq_MomentResistance)
            {
                case Eq4_17_MomentResistance:
                    eq6_9 = ((Eq4_17_MomentResistance)model.Eq_MomentResistance).Eq6_14_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                    break;
                case Eq4_17_MomentResistance_Class4:
                    eq6_9 = ((Eq4_17_MomentResistance_Class4)model.Eq_MomentResistance).Eq6_15_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                    break;
                case Eq4_8_MomentResistance:
                    eq6_9 = ((Eq4_8_MomentResistance)model.Eq_MomentResistance).Eq6_13_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                    break;
            }

            // The images are created in the order of the cells they fill: inner resistance,
            // overall resistance, utilization.
            EquationImage eq6_9_Image = new(eq6_9);
            EquationImage eq6_6_Image = new(eq6_6);
            EquationImage utilization_Image = new EquationImage(utilization);

            // Three width entries give a three-column table, one column per image passed in the
            // row below.
            double[] tablecolumnPercentages = { 6, 6, 5 };

            //Add table for the results
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(eq6_9_Image, eq6_6_Image, utilization_Image);

            // KeepWithNext on the heading and on the force paragraph ties each to the block after
            // it, so a heading is not left alone at the bottom of a page apart from its table.
            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            // CustomParagraph receives the LaTeX-style force text and null as its second argument.
            // Only its Paragraph is used, and it is styled here.
            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);


            document.LastSection.Add(table);
        }

        /// <summary>
        /// Shear check with the same layout as the bending overload: the V_Ed force line, then the
        /// inner shear resistance, the overall shear resistance and the utilization. Everything
        /// except the utilization uses the force converter.
        /// </summary>
        internal static void SetEquationToPdf(this FR_ShearBase model, Document document, LoadCombination LoadCombination)
        {
            string utilization_Text = $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd, true)}, {model.GetLocationString(LoadCombination)}";
            string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string eq_Resistance = model.Eq_ShearResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            string eq1 = "";
            // Eq4_20_ShearResistance and its Class4 variant both expose Eq6_19_VcRd, but on
            // different types, so each needs its own case and cast. A type matching no case leaves
            // eq1 at its initial value.
            switch (model.Eq_ShearResistance)
            {
                case Eq4_16_ShearResistance:
                    eq1 = ((Eq4_16_ShearResistance)model.Eq_ShearResistance).Eq6_18_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    break;
                case Eq4_20_ShearResistance:
                    eq1 = ((Eq4_20_ShearResistance)model.Eq_ShearResistance).Eq6_19_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    break;
                case Eq4_20_ShearResistance_Class4:
                    eq1 = ((Eq4_20_ShearResistance_Class4)model.Eq_ShearResistance).Eq6_19_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    break;
            }

            EquationImage eq_1_Image = new(eq1);
            EquationImage eq_Resistance_Image = new(eq_Resistance);
            EquationImage utilization_Image = new EquationImage(utilization);

            double[] tablecolumnPercentages = { 6, 6, 5 };

            //Add table for the results
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(eq_1_Image, eq_Resistance_Image, utilization_Image);

            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);


            document.LastSection.Add(table);
        }

        /// <summary>
        /// Torsion check: the model supplies one equation itself through its own
        /// GetEquationLatexStringWithResults, beside its Eq_TRd and utilization equations.
        /// </summary>
        internal static void SetEquationToPdf(this FR_TorsionBase model, Document document, LoadCombination LoadCombination)
        {
            // T_Ed is read straight from the model rather than from BeamSection.SectionalForce,
            // and it is formatted as a moment.
            string utilization_Text = $"T_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.TEd, true)}, {model.GetLocationString(LoadCombination)}";
            string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string eq_6_26 = model.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            string eq6_27 = model.Eq_TRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);


            EquationImage eq_6_27_Image = new(eq6_27);
            EquationImage eq_6_26_Image = new(eq_6_26);
            EquationImage utilization_Image = new EquationImage(utilization);

            double[] tablecolumnPercentages = { 6, 6, 5 };

            //Add table for the results
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            // The cell order differs from the order of the variables above: the Eq_TRd equation
            // goes first and the model's own equation second.
            table.AddTableRowWithImages(eq_6_27_Image, eq_6_26_Image, utilization_Image);


            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);


            document.LastSection.Add(table);
        }

        /// <summary>
        /// Torsion with shear: the force line comes ready-made from
        /// GetSectionalForceLocationString, which is given the x-axis, force and moment converters,
        /// instead of being assembled here.
        /// </summary>
        internal static void SetEquationToPdf(this FR3041_TorsionAndShear model, Document document, LoadCombination LoadCombination)
        {
            string utilization_Text = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);
            string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            // As in the torsion overload, the model formats its own equation, here with the force
            // converter.
            string eq6_41= model.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            string eq6_39 = model.Eq_VplTRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);


            EquationImage eq_6_39_Image = new(eq6_39);
            EquationImage eq_6_41_Image = new(eq6_41);
            EquationImage utilization_Image = new EquationImage(utilization);

            // The widths favour the middle column ({5, 7, 5}), unlike the {6, 6, 5} used by the
            // single-row checks.
            double[] tablecolumnPercentages = { 5, 7, 5 };

            //Add table for the results
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            // There are two rows. The first holds the Eq_VplTRd equation with the utilization in
            // the third cell. The second holds the model's own equation in the first cell. null is
            // passed for each cell that gets no equation.
            table.AddTableRowWithImages(eq_6_39_Image, null,utilization_Image);
            table.AddTableRowWithImages(eq_6_41_Image, null, null, null);

            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);


            document.LastSection.Add(table);
        }

        /// <summary>
        /// Elastic stress check: both stresses and the utilization come from the Section6_2_1
        /// object, and no design-force line is written, only the location.
        /// </summary>
        internal static void SetEquationToPdf(this FR_ElasticStress_Base model, Document document, LoadCombination LoadCombination)
        {
            // The location is shown above the table as a plain paragraph added with AddParagraph
            // and no style, not as a CustomParagraph.
            string locationString = model.GetLocationString(LoadCombination);
            string utilization = model.Section6_2_1.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            // The σ and τ cells are built here as simple "symbol = value" LaTeX strings from the
            // stored stresses, formatted by the stress converter.
            string eq6_1 = $"\\sigma_{{x,Ed}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd, true)}";
            string eq6_2 = $"\\tau_{{Ed}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed, true)}";

            EquationImage eq6_1_Image = new(eq6_1);
            EquationImage eq6_2_Image = new(eq6_2);
            EquationImage utilization_Image = new EquationImage(utilization);

            double[] tablecolumnPercentages = { 5, 7, 5 };

            //Add table for the results
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(eq6_1_Image, eq6_2_Image, utilization_Image);


            // Unlike most overloads, no KeepWithNext is set on anything after the location
            // paragraph, and only two paragraphs precede the table.
            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
            document.LastSection.AddParagraph(locationString).Format.KeepWithNext = true;
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Lateral-torsional buckling check, branching on IsProneToLTB. When it is true, a two-row,
        /// four-column table is built. Otherwise only the description and a message from the model
        /// are written.
        /// </summary>
        internal static void SetEquationToPdf(this FR_LTBBase model, Document document, LoadCombination LoadCombination)
        {
            if (model.IsProneToLTB)
            {
                string utilization_Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd)}, {model.GetLocationString(LoadCombination)}";

                string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                string eq_Mrd = model.Eq_LTBResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                // M_cr goes through the moment converter, while χ_LT,fi and α_LT,fi are rounded
                // with Math.Round to two decimals, so a χ_LT,fi of 0.4567 is shown as 0.46.
                string eqMcr = $"M_{{cr}}={ _unitService.BendingMomentConverter.GetDisplayString(model.Mcr)}";
                string chiLt_fi = $"\\chi_{{LT,fi}}={Math.Round(model.Eq4_12_ChiLT.chiLt_fi, 2)}";
                string alpha = $"\\alpha_{{LT,fi}}={Math.Round(model.Eq4_14_Alpha.alpha, 2)}";

                EquationImage eq_Mrd_Image = new(eq_Mrd);
                EquationImage utilization_Image = new(utilization);
                // alphaCrImage holds the α_LT,fi text and chiBarF_Image holds the χ_LT,fi text.
                EquationImage alphaCrImage = new(alpha);
                EquationImage chiBarF_Image = new(chiLt_fi);
                EquationImage eqMcr_Image = new(eqMcr);

                // Four columns: the second row needs three small cells, while the first row's
                // utilization spans two columns.
                double[] tablecolumnPercentages = { 5, 3.5, 3.5, 5 };

                //Add table for the result
                Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

                // The first row leaves the second column empty. MergeRight = 1 on cell 2 joins the
                // third and fourth columns for the utilization, which is aligned to the right of
                // the merged cell.
                Row row = table.AddTableRowWithImages(eq_Mrd_Image, null, utilization_Image);
                row.Cells[2].MergeRight = 1;
                row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                row.Format.KeepWithNext = true;

                // The second row places α_LT,fi, χ_LT,fi and M_cr in the first three cells, and
                // the M_cr cell is left-aligned.
                Row row2 = table.AddTableRowWithImages(alphaCrImage, chiBarF_Image, eqMcr_Image);
                row2.Cells[2].Format.Alignment = ParagraphAlignment.Left;
                row2.Format.KeepWithNext = true;

                document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

                Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
                paragraph.Format.KeepWithNext = true;
                document.LastSection.Add(paragraph);



                document.LastSection.Add(table);

            }
            else
            {
                // Not prone: the description is written as bold text in an unstyled paragraph
                // instead of the heading style. No force line or table is produced, and the
                // message comes from the model using the moment converter.
                string message = model.GetMessage(_unitService.BendingMomentConverter);
                document.LastSection.AddParagraph().AddFormattedText(model.Description, TextFormat.Bold);
                document.LastSection.Add(new CustomParagraph(message, null).Paragraph);
            }
        }
        /// <summary>
        /// Bending with shear: the force line shows both M_Ed and V_Ed, and the first cell shows
        /// whichever capacity equation the model has filled.
        /// </summary>
        internal static void SetEquationToPdf(this FR_BendingAndShearBase model, Document document, LoadCombination LoadCombination)
        {
            string utilization_Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd)}, V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd)}, {model.GetLocationString(LoadCombination)}";

            string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            // The moment resistance cell always uses Eq4_8_MomentResistance, whichever capacity
            // equation is chosen below.
            string eq_MomentResistance = model.Eq4_8_MomentResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);

            string eq_Capacity = "";
            // Capacity equations are tried in a fixed priority: Eq6_30_MyVRd, then Eq_McRd, then
            // Eq_MvRd. If MyVRd is null and both McRd and MvRd are set, McRd is shown. If all
            // three are null, eq_Capacity keeps its initial value.
            if (model.Eq_BendingAndShearCapacity.Eq6_30_MyVRd != null)
            {
                eq_Capacity = model.Eq_BendingAndShearCapacity.Eq6_30_MyVRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            }
            else if (model.Eq_BendingAndShearCapacity.Eq_McRd != null)
            {
                eq_Capacity = model.Eq_BendingAndShearCapacity.Eq_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            }
            else if (model.Eq_BendingAndShearCapacity.Eq_MvRd != null)
            {
                eq_Capacity = model.Eq_BendingAndShearCapacity.Eq_MvRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            }

            EquationImage eq_Capacity_Image = new(eq_Capacity);
            EquationImage eq_MomentResistance_Image = new(eq_MomentResistance);
            EquationImage utilization_Image = new(utilization);

            // The first column is widest ({7, 5, 5}) to hold the capacity equation.
            double[] tablecolumnPercentages = { 7, 5, 5 };

            //Add table for the result
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(eq_Capacity_Image, eq_MomentResistance_Image, utilization_Image);


            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;

            document.LastSection.Add(paragraph);
            document.LastSection.Add(table);
        }

        /// <summary>
        /// Tension check: a single row with the tension resistance and the utilization, and the
        /// middle cell empty. N_Ed is read from the model itself.
        /// </summary>
        internal static void SetEquationToPdf(this FR_TensionBase model, Document document, LoadCombination LoadCombination)
        {
            string utilization_Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.NEd, true)}, {model.GetLocationString(LoadCombination)}";

            string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            string eq_ResistanceAxial = model.Eq_TensionResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);

            EquationImage eq_ResistanceAxial_Image = new(eq_ResistanceAxial);
            EquationImage utilization_Image = new(utilization);

            double[] tablecolumnPercentages = { 6, 6, 5 };

            //Add table for the result
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(eq_ResistanceAxial_Image, null, utilization_Image);

            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);

            document.LastSection.Add(table);
        }

        /// <summary>
        /// Combined bending and compression: two interaction checks sit in the wide third column
        /// next to the factors they use, with k_y and k_z beside Eq4_21a and k_LT beside Eq4_21b.
        /// The Class 3 and Class 4 overloads repeat this layout with their own equation pairs.
        /// </summary>
        internal static void SetEquationToPdf(this FR3320_BendingAndCompression model, Document document, LoadCombination LoadCombination)
        {
            // The force line lists N_Ed, M_y,Ed and M_z,Ed from the section's sectional force,
            // then the location.
            string utilization_Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true)}, M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true)}, M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd, true)}, {model.GetLocationString(LoadCombination)}";

            string utilizationCheck1 = model.Eq4_21a.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string utilizationCheck2 = model.Eq4_21b.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            // The factors use the "N3" format: three decimals with the current culture's
            // separators. For example, 1.23456 becomes 1.235 and 1234.5 becomes 1,234.500 in an
            // English culture, while a comma-decimal culture puts a comma into the LaTeX.
            string ky = $"k_{{y}} = {model.Eq4_21a.ky.ToString("N3")}";
            string kz = $"k_{{z}} = {model.Eq4_21a.kz.ToString("N3")}";
            string kLT = $"k_{{LT}} = {model.Eq4_21b.kLT.ToString("N3")}";
            EquationImage kyImage = new(ky);
            EquationImage kzImage = new(kz);
            EquationImage kLTImage = new(kLT);
            EquationImage utilizationCheckImage1 = new(utilizationCheck1);
            EquationImage utilizationCheckImage2 = new(utilizationCheck2);

            // The third column (11.5, against 2.5 and 3.0) holds the long interaction equations,
            // and the first two hold the short factor values.
            double[] tablecolumnPercentages = new double[] { 2.5, 3.0, 11.5 };

            //Add table for the result
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(kyImage, kzImage, utilizationCheckImage1);
            // The second check has only one factor, so null fills the middle cell.
            table.AddTableRowWithImages(kLTImage, null, utilizationCheckImage2);

            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);

            document.LastSection.Add(table);
        }

        /// <summary>
        /// Class 3 variant with the same layout as the FR3320_BendingAndCompression overload: k_y
        /// and k_z come from Eq4_21c and k_LT from Eq4_21d.
        /// </summary>
        internal static void SetEquationToPdf(this FR3321_BendingAndCompression_Class3 model, Document document, LoadCombination LoadCombination)
        {
            string utilization_Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true)}, M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true)}, M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd, true)}, {model.GetLocationString(LoadCombination)}";

            string utilizationCheck1 = model.Eq4_21c.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string utilizationCheck2 = model.Eq4_21d.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            string ky = $"k_{{y}} = {model.Eq4_21c.ky.ToString("N3")}";
            string kz = $"k_{{z}} = {model.Eq4_21c.kz.ToString("N3")}";
            string kLT = $"k_{{LT}} = {model.Eq4_21d.kLT.ToString("N3")}";
            EquationImage kyImage = new(ky);
            EquationImage kzImage = new(kz);
            EquationImage kLTImage = new(kLT);
            EquationImage utilizationCheckImage1 = new(utilizationCheck1);
            EquationImage utilizationCheckImage2 = new(utilizationCheck2);

            double[] tablecolumnPercentages = new double[] { 2.5, 3.0, 11.5 };

            //Add table for the result
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(kyImage, kzImage, utilizationCheckImage1);
            table.AddTableRowWithImages(kLTImage, null, utilizationCheckImage2);

            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);

            document.LastSection.Add(table);
        }
        /// <summary>
        /// Class 4 variant with the same layout, drawing on Eq4_21cClass4 for k_y and k_z and on
        /// Eq4_21dClass4 for k_LT.
        /// </summary>
        internal static void SetEquationToPdf(this FR3322_BendingAndCompression_Class4 model, Document document, LoadCombination LoadCombination)
        {
            string utilization_Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true)}, M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true)}, M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd, true)}, {model.GetLocationString(LoadCombination)}";

            string utilizationCheck1 = model.Eq4_21cClass4.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string utilizationCheck2 = model.Eq4_21dClass4.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            string ky = $"k_{{y}} = {model.Eq4_21cClass4.ky.ToString("N3")}";
            string kz = $"k_{{z}} = {model.Eq4_21cClass4.kz.ToString("N3")}";
            string kLT = $"k_{{LT}} = {model.Eq4_21dClass4.kLT.ToString("N3")}";
            EquationImage kyImage = new(ky);
            EquationImage kzImage = new(kz);
            EquationImage kLTImage = new(kLT);
            EquationImage utilizationCheckImage1 = new(utilizationCheck1);
            EquationImage utilizationCheckImage2 = new(utilizationCheck2);

            double[] tablecolumnPercentages = new double[] { 2.5, 3.0, 11.5 };

            //Add table for the result
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(kyImage, kzImage, utilizationCheckImage1);
            table.AddTableRowWithImages(kLTImage, null, utilizationCheckImage2);

            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);

            document.LastSection.Add(table);
        }
        /// <summary>
        /// Buckling check. When IsProneToBuckling is true, it builds one table with the buckling
        /// resistance and utilization and a second with N_cr, χ_fi and, for most models, L_s.
        /// Otherwise the model's message replaces the force line and no table is added.
        /// </summary>
        internal static void SetEquationToPdf(this FR_BucklingBase model, Document document, LoadCombination LoadCombination)
        {
            string utilization_Text;
            // Both tables start as null and are created only in the prone branch, which is what
            // the null checks at the end rely on.
            Table? tableMain = null;
            Table? tableBasic = null;
            if (model.IsProneToBuckling)
            {
                utilization_Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd)}, {model.GetLocationString(LoadCombination)}";

                string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                string eq5_17_Nbrd = model.Eq_BucklingResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                // N_cr is taken from the Eq_Lambda object and formatted with the force converter.
                // χ_fi uses "N3", so 0.41237 is shown as 0.412.
                string eqNcr = $"N_{{cr}} = {_unitService.ForceConverter.GetDisplayString(model.Eq_Lambda.Ncr)}";
                string chi_fi = $"\\chi_{{fi}} = {model.Eq4_6_Chi.Chi_fi.ToString("N3")}";
                
                EquationImage eq5_17_Nbrd_Image = new(eq5_17_Nbrd);
                EquationImage utilization_Image = new(utilization);
                EquationImage eqNcr_Image = new(eqNcr);
                EquationImage chiBarFi_Image = new(chi_fi);
                
                //Define the columns in percentage to the full width
                double[] tablecolumnPercentages = new double[] { 6, 6, 5 };

                //Add table for the result
                tableMain = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);
                
                tableMain.AddTableRowWithImages(eq5_17_Nbrd_Image, null, utilization_Image);

                // The second table has three equal columns, built with a collection expression.
                tableBasic = TableFactory.SetupStandardDesignEquationTable([3, 3, 3]);

                // L_s, formatted by the x-axis converter, is shown only for models that are
                // neither FR3310_TorsionalBuckling nor FR3311_TorsionalBucklingClass4. For those
                // two, the row holds just N_cr and χ_fi.
                if (model is not FR3310_TorsionalBuckling && model is not FR3311_TorsionalBucklingClass4)
                {
                    string eqLs = $"L_{{s}} = {_unitService.XAxesConverter.GetDisplayString(model.Ls)}";
                    EquationImage eqLs_Image = new(eqLs);
                    // This uses the list overload of AddTableRowWithImages, with two null entries
                    // after the three values.
                    tableBasic.AddTableRowWithImages(new List<EquationImage> { eqNcr_Image, eqLs_Image, chiBarFi_Image, null, null });
                }
                else
                {
                    tableBasic.AddTableRowWithImages(eqNcr_Image, chiBarFi_Image, null);
                }
            }
            else
            {
                // Not prone: the model's message, formatted with the force converter, becomes the
                // text paragraph.
                utilization_Text = model.GetMessage(_unitService.ForceConverter);
            }


            // The heading and text paragraph are written in both branches, and only the tables
            // depend on the branch.
            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);

            // IsProneToBuckling is read again here. The main table is appended before the basic
            // table, so the resistance row appears above the N_cr row.
            if (model.IsProneToBuckling&& tableMain!= null)
            {
                document.LastSection.Add(tableMain);
            }
            if (model.IsProneToBuckling && tableBasic != null)
            {
                document.LastSection.Add(tableBasic);
            }
        }
        /// <summary>
        /// Pure compression check with the same single-row layout as tension: N_Ed is read from the
        /// model and the compression resistance goes in the first cell.
        /// </summary>
        internal static void SetEquationToPdf(this FR_CompressionBase model, Document document, LoadCombination LoadCombination)
        {
            string utilization_Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.NEd)}, {model.GetLocationString(LoadCombination)}";
            string utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string eq_ResistanceAxial = model.Eq_CompressionResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);

            EquationImage eq_ResistanceAxial_Image = new(eq_ResistanceAxial);
            EquationImage utilization_Image = new(utilization);

            double[] tablecolumnPercentages = { 6, 6, 5 };

            //Add table for the result
            Table table = TableFactory.SetupStandardDesignEquationTable(tablecolumnPercentages);

            table.AddTableRowWithImages(eq_ResistanceAxial_Image, null, utilization_Image);

            document.LastSection.AddParagraph(model.Description, HeaderStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph paragraph = new CustomParagraph(utilization_Text, null).Paragraph;
            paragraph.Format.KeepWithNext = true;
            document.LastSection.Add(paragraph);

            document.LastSection.Add(table);
        }

    }
}
