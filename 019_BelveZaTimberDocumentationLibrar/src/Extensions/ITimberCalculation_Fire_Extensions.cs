/*
 * Turns the results of fire-situation timber member checks into MigraDoc content, with one
 * SetEquationToPdf extension overload per check model. Every overload follows the same path: it
 * reads LaTeX strings with results from the model's equation objects and turns them into
 * EquationImage cells in a table from TableFactory. It then appends a description heading, a
 * sectional-force location paragraph and that table to the document's last section. Several
 * overloads add a stress row only when that stress is non-zero, and pair utilization images with
 * whichever rows remain. All overloads share one UnitService instance for their unit converters,
 * so the displayed units come from its current converter settings.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Library;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Documentation.Library.Settings;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Tension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;
using BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Collections.Generic;
using System;
using System.Linq;

namespace BelveZa.Timber.Documentation.Library.Extensions
{
    /// <summary>
    /// Extensions methods for <see cref="ITimberCalculation_Fire"/>.
    /// </summary>
    internal static class ITimberCalculation_Fire_Extensions
    {
        #region Fields

        /// <summary>
        /// Shared singleton from UnitService.GetInstance; each overload reads its Stress,
        /// Utilization, Force, BendingMoment and XAxes converters at call time, so changes to those
        /// converters show in every later export.
        /// </summary>
        private static readonly UnitService _unitService = UnitService.GetInstance();

        #endregion

        #region Section 6.1.2 - Tension Fire

        /// <summary>
        /// Writes the tension check as one table row: the σt,0,d equation with its results in the
        /// first cell and the Eq. 6.1 utilization in the third, with null passed for the second and
        /// fourth cells. The document must already have a section, because all output goes to
        /// document.LastSection.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_1_2_Tension_Fire model, Document document, LoadCombination loadCombination)
        {
            string utilizationEquation = model.Eq6_1_TensionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string sigmaEquation = model.Eq_SigmaT0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            EquationImage sigmaEquationImage = new EquationImage(sigmaEquation);
            EquationImage utilizationEquationImage = new EquationImage(utilizationEquation);
            // The three widths [5, 7, 5] are passed to the factory in every overload that uses the
            // standard equation table, so these tables share one column layout.
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);
            equationTable.AddTableRowWithImages(sigmaEquationImage, null, utilizationEquationImage, null);

            // The description is added before the location paragraph and the table, and
            // KeepWithNext on it and on the location paragraph asks MigraDoc to keep the heading,
            // the location text and the following table on the same page.
            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            // The location text is built by the model from the load combination, with positions
            // shown through the x-axis converter and the force value through the force converter;
            // null is passed as the CustomParagraph's second argument.
            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            // The table is built first but added last, so in the document it appears after the
            // description and the location paragraph.
            document.LastSection.Add(equationTable);
        }

        #endregion

        #region Section 6.1.4 - Compression Fire

        /// <summary>
        /// Same layout as the tension overload, with σc,0,d and the Eq. 6.2 compression utilization
        /// in the single row.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_1_4_Compression_Fire model, Document document, LoadCombination loadCombination)
        {
            string utilizationEquation = model.Eq6_2_CompressionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string sigmaEquation = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            EquationImage sigmaEquationImage = new EquationImage(sigmaEquation);
            EquationImage utilizationEquationImage = new EquationImage(utilizationEquation);
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);
            equationTable.AddTableRowWithImages(sigmaEquationImage, null, utilizationEquationImage, null);
            
            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }

        #endregion

        #region Section 6.1.6 - Bending Fire

        /// <summary>
        /// Builds the bending table with one row per axis that carries a stress, so a uniaxial case
        /// shows only one row. It then adds k_m below the table when both axes are loaded.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_1_6Bending_Fire model, Document document, LoadCombination loadCombination)
        {
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);

            // The y-axis row (σm,y,d with Eq. 6.11) is added only when its Sigma is non-zero; for
            // example, Sigma 0 for y and 4.2 for z gives a table with only the z row.
            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                string sigmaEquation = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                string utilizationEquation = model.Eq6_11_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                equationTable.AddTableRowWithImages(new(sigmaEquation), null, new(utilizationEquation), null);
            }

            // The z-axis row pairs σm,z,d with Eq. 6.12 and follows the same non-zero rule, so
            // when both axes are loaded the y row comes before the z row.
            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string sigmaEquation = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                string utilizationEquation = model.Eq6_12_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                equationTable.AddTableRowWithImages(new(sigmaEquation), null, new(utilizationEquation), null);
            }

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            // The bending moment converter, not the force converter, formats the sectional value
            // in the location text here.
            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);

            // k_m is written as a separate paragraph after the table, not inside it, and only when
            // both bending stresses are non-zero; "N2" shows two decimals, so km 0.7 prints as
            // 0.70.
            if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
            {
                document.LastSection.Add(new CustomParagraph($"k_{{m}} = {model.km:N2}", null).Paragraph);
            }

        }

        #endregion

        #region Section 6.1.7 - Shear Fire

        /// <summary>
        /// Shear check: one row with τd and the Eq. 6.13 utilization, then a left-aligned text row
        /// with the k_cr factor.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_1_7ShearBase_Fire model, Document document, LoadCombination loadCombination)
        {
            string utilizationEquation = model.Eq6_13_ShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string sigmaEquation = model.Eq_TauD.GetEquationLatexStringWithResults(_unitService.StressConverter);
            EquationImage sigmaEquationImage = new EquationImage(sigmaEquation);
            EquationImage utilizationEquationImage = new EquationImage(utilizationEquation);
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);
            equationTable.AddTableRowWithImages(sigmaEquationImage, null, utilizationEquationImage, null);

            // "n2" is the same standard numeric format as "N2", so a kcr of 0.67 prints as 0.67
            // with two decimals.
            Paragraph tempParagraph = new CustomParagraph("k_{cr} = " + model.kcr.ToString("n2"), null).Paragraph;
            equationTable.AddTableRowWithTextLeft(tempParagraph);

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }

        /// <summary>
        /// Combined shear shows both axis shear stresses taken from the two per-axis sub-models.
        /// The combined utilization sits only in the first (y-axis) row.
        /// </summary>
        internal static void SetEquationToPdf(this CombinedShear_Fire model, Document document, LoadCombination loadCombination)
        {
            string utilizationEquation = model.Eq_CombinedShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string sigmaEquationShearYAxis = model.Section6_1_7ShearYAxis_Fire.Eq_TauD.GetEquationLatexStringWithResults(_unitService.StressConverter);
            string sigmaEquationShearZAxis = model.Section6_1_7ShearZAxis_Fire.Eq_TauD.GetEquationLatexStringWithResults(_unitService.StressConverter);
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationShearYAxis), null, new EquationImage(utilizationEquation), null);
            // The z-axis row uses the overload with two arguments, passing the z stress image and
            // null.
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationShearZAxis), null);

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
            
        }
        #endregion

        #region Section 6.1.8 - Torsion Fire
        /// <summary>
        /// Torsion check: one row with τtor,d and the Eq. 6.14 utilization, then a text row with
        /// k_shape and, for rectangular sections, k_2.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_1_8_Torsion_Fire model, Document document, LoadCombination loadCombination)
        {
            string utilizationEquation = model.Eq6_14_TorsionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string sigmaEquation = model.Eq_Tau_tor_d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            EquationImage sigmaEquationImage = new EquationImage(sigmaEquation);
            EquationImage utilizationEquationImage = new EquationImage(utilizationEquation);
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);
            equationTable.AddTableRowWithImages(sigmaEquationImage, null, utilizationEquationImage, null);

            Paragraph tempParagraph = new CustomParagraph("k_{Shape} = " + model.Eq6_15_KShape.kShape.ToString("n2"), null).Paragraph;
            Paragraph? k2 = null;

            // k_2 is shown only when the torsion stress equation is the rectangular-section type;
            // for any other section type k2 stays null and is passed as null to the text row.
            if (model.Eq_Tau_tor_d is Eq_Tau_torD_RectangularTimberSection d)
            {
                k2 = new CustomParagraph("k_{2} = " + d.k2.ToString("N2"), null).Paragraph;
            }

            equationTable.AddTableRowWithTextLeft(tempParagraph, k2);

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            // The torsion location text uses the bending moment converter for its sectional value.
            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }

        /// <summary>
        /// Combined torsion and shear: the shear stress rows depend on which shear stresses are
        /// non-zero, then one row with the torsion stress and the combined utilization, then a text
        /// row with k_shape, k_2 and k_cr.
        /// </summary>
        internal static void SetEquationToPdf(this CombinedTorsionShear_Fire model, Document document, LoadCombination loadCombination)
        {
            // All four LaTeX strings are built up front, even a shear string whose row the
            // branches below may leave out.
            string sigmaEquationShearY = model.Eq_TauYD.GetEquationLatexStringWithResults(_unitService.StressConverter);
            string sigmaEquationShearZ = model.Eq_TauZD.GetEquationLatexStringWithResults(_unitService.StressConverter);
            string sigmaEquationTor = model.Eq_Tau_tor_d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            string utilizationEquation = model.Eq_CombinedTorsionShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);

            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);

            // The branches cover three of the four cases: both non-zero gives one row with both
            // images, y only gives a row with y, and z only gives a row with z. When both tau_d
            // are zero no shear row is added.
            if(model.Eq_TauYD.tau_d != 0 && model.Eq_TauZD.tau_d != 0)
            {
                equationTable.AddTableRowWithImages(new(sigmaEquationShearY), new(sigmaEquationShearZ));
            }
            else if(model.Eq_TauYD.tau_d != 0 && model.Eq_TauZD.tau_d == 0)
            {
                equationTable.AddTableRowWithImages(new(sigmaEquationShearY));
            }
            else if (model.Eq_TauYD.tau_d == 0 && model.Eq_TauZD.tau_d != 0)
            {
                equationTable.AddTableRowWithImages(new(sigmaEquationShearZ));
            }

            // The torsion row is always added and carries the combined utilization, so the
            // utilization appears once whichever shear rows were written.
            equationTable.AddTableRowWithImages(new(sigmaEquationTor), null, new(utilizationEquation), null);

            Paragraph k1 = new CustomParagraph("k_{Shape} = " + model.Eq6_15_KShape.kShape.ToString("N2"), null).Paragraph;
            Paragraph? k2 = null;

            if (model.Eq_Tau_tor_d is Eq_Tau_torD_RectangularTimberSection d)
            {
                k2 = new CustomParagraph("k_{2} = " + d.k2.ToString("N2"), null).Paragraph;
            }

            // k_cr is printed alongside k_shape and k_2 in one text row; k2 is null for
            // non-rectangular sections.
            Paragraph kcr = new CustomParagraph("k_{cr} = " + model.kcr.ToString("n2"), null).Paragraph;

            equationTable.AddTableRowWithTextLeft(k1,k2, kcr);

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            // This location string gets both a force converter and a bending moment converter,
            // because the check combines shear forces and torsional moment.
            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter,  _unitService.ForceConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);

        }
        #endregion

        #region Section 6_2.3 - Combined Bending And Tension Fire

        /// <summary>
        /// Combined bending and tension: a bending row for each non-zero axis (with Eq. 6.17 for y
        /// and Eq. 6.18 for z), then a tension stress row, then k_m inside the table when both axes
        /// are loaded.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_2_3Fire model, Document document, LoadCombination loadCombination)
        {
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);

            // When both bending stresses are zero, no bending row and no utilization image are
            // added; the table then holds only the tension stress row.
            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                string sigmaEquation = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                string utilizationEquation = model.Eq6_17_CombinedBendingTensionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                equationTable.AddTableRowWithImages(new(sigmaEquation), null, new(utilizationEquation), null);
            }

            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string sigmaEquation = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                string utilizationEquation = model.Eq6_18_CombinedBendingTensionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                equationTable.AddTableRowWithImages(new(sigmaEquation), null, new(utilizationEquation), null);
            }

            // The tension stress row is always added, after any bending rows, and has no
            // utilization cell.
            string sigmaEquationTens = model.Eq_SigmaT0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationTens));


            // Unlike the pure bending overload, k_m goes into the table as a left-aligned text row
            // here rather than as a paragraph after it.
            if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
            {
                equationTable.AddTableRowWithTextLeft(new CustomParagraph($"k_{{m}} = {model.km:N2}", null).Paragraph);
            }

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }
        #endregion

        #region Section 6_2.4 - Combined Bending And Compression Fire

        /// <summary>
        /// Combined bending and compression follows the bending and tension layout, with Eq. 6.19
        /// and Eq. 6.20 utilizations and a compression stress row in place of tension.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_2_4Fire model, Document document, LoadCombination loadCombination)
        {
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);

            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                string sigmaEquation = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                string utilizationEquation = model.Eq6_19_CombinedBendingCompressionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                equationTable.AddTableRowWithImages(new(sigmaEquation), null, new(utilizationEquation), null);
            }

            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string sigmaEquation = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                string utilizationEquation = model.Eq6_20_CombinedBendingCompressionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                equationTable.AddTableRowWithImages(new(sigmaEquation), null, new(utilizationEquation), null);
            }

            // The compression stress row is always added after any bending rows and carries no
            // utilization.
            string sigmaEquationComp = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationComp));


            if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
            {
                equationTable.AddTableRowWithTextLeft(new CustomParagraph($"k_{{m}} = {model.km:N2}", null).Paragraph);
            }

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }
        #endregion

        #region Section 6.3.2 - Compression Fire

        /// <summary>
        /// Buckling check: the first row always pairs σc,0,d with Eq. 6.23, and the Eq. 6.24
        /// utilization image is placed exactly once on a later row. A second table with five
        /// parameter paragraphs (l_ef,y, l_ef,z, k_c,y, k_c,z and, if both axes bend, k_m) follows
        /// the equation table.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_2_Fire model, Document document, LoadCombination loadCombination)
        {
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);
            string sigmaEquation = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            string utilizationEquation = model.Eq6_23_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string utilizationEquation2 = model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            // The Eq. 6.24 image is created once and handed to the first bending row that is
            // written. Traced: My non-zero puts it on the My row; My zero and Mz non-zero puts it
            // on the Mz row; both zero gives it a row of its own.
            EquationImage utilizationEquationImage2 = new(utilizationEquation2);
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquation), null, new EquationImage(utilizationEquation), null);

            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                string sigmaEquationBending = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBending), null, utilizationEquationImage2);
                // Setting the variable to null after use makes the Mz row below receive null, so
                // the Eq. 6.24 image is not added a second time.
                utilizationEquationImage2 = null!;
            }
            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string sigmaEquationBending = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBending), null, utilizationEquationImage2);

            }
            // When neither bending stress is present, this row holds only the Eq. 6.24 image in
            // its third position.
            if(model.Eq_SigmaMyd.Sigma == 0 && model.Eq_SigmaMzd.Sigma == 0)
            {
                equationTable.AddTableRowWithImages(null, null, utilizationEquationImage2);
            }

            // The effective length texts come from the model using the x-axis converter; the k_c,y
            // and k_c,z texts come from the Eq. 6.25 and Eq. 6.26 objects themselves.
            Paragraph para1 = new CustomParagraph(model.GetLefYText(_unitService.XAxesConverter), null).Paragraph;
            Paragraph para2 = new CustomParagraph(model.GetLefZText(_unitService.XAxesConverter), null).Paragraph;
            Paragraph para3 = new CustomParagraph(model.Eq6_25_Kcy.GetKcyText(), null).Paragraph;
            Paragraph para4 = new CustomParagraph(model.Eq6_26_Kcz.GetKczText(), null).Paragraph;
            Paragraph? para5 = null;
            // para5 (k_m) stays null unless both bending stresses are non-zero.
            if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
            {
                para5 = new CustomParagraph($"k_{{m}} = {model.km:N2}", null).Paragraph;
            }

            // Create a new table for columns with different widths
            double[] calTableColumnWidth = [5, 2.4, 2.4, 2.2, 2.2, 2.8];
            // calTable has six column widths, and one row of five paragraphs is added to it, the
            // last of which may be null.
            Table calTable = TableFactory.SetupStandardDesignEquationTable(calTableColumnWidth);

            calTable.AddTableRowWithTextLeft(para1, para2, para3, para4, para5);


            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
            // calTable is appended after equationTable; only the location paragraph has
            // KeepWithNext, tying it to equationTable.
            document.LastSection.Add(calTable);
        }
        #endregion

        #region Section 6.3.3 - LTB Fire

        /// <summary>
        /// Lateral torsional buckling: row one has σm,y,d and the Eq. 6.33 utilization; row two has
        /// σm,crit (Eq. 6.31) and λrel,m (Eq. 6.30); a text row shows M_y,crit and k_crit.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_3_LTB_Fire model, Document document, LoadCombination loadCombination)
        {
            string utilizationEquation = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            string utilizationEquation4 = model.Eq6_33_LTBUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string sigmaEquationShear = model.Eq6_31_Sigma_M_Crit.GetEquationLatexStringWithResults(_unitService.StressConverter);
            // The relative slenderness uses a converter built here rather than one from the shared
            // service, set to Number.Decimals with at most 3 decimals and at least 4 significant
            // figures.
            string kCritEquation = model.Eq6_30_Lambda_Rel_M.GetEquationLatexStringWithResults(new UnitConverter<Number>()
            {
                SelectedUnit = new()
                {
                    DefaultUnit = Number.Decimals,
                    MaximumNumbersOfDecimals = 3,
                    MinimumSignificantFigures = 4
                }
            });
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);
            equationTable.AddTableRowWithImages(new EquationImage(utilizationEquation), null, new EquationImage(utilizationEquation4), null);
            // In this row the second cell is filled and the last two are null, unlike most rows in
            // this file.
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationShear), new EquationImage(kCritEquation), null, null);

            // Mcr goes through the bending moment converter so it is shown in the selected moment
            // unit; k_crit uses "N3", so 0.8567 prints as 0.857.
            Paragraph para1 = new CustomParagraph($"M_{{y,crit}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Mcr)}", null).Paragraph;
            Paragraph para2 = new CustomParagraph($"k_{{crit}} = {model.Eq6_34_Kcrit.kCrit:N3}", null).Paragraph;
            equationTable.AddTableRowWithTextLeft(para1, para2);

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }
        #endregion

        #region Section 6.3.3 - Combined LTB and Buckling Fire

        /// <summary>
        /// Combined LTB and buckling: row one has σc,0,d with the Eq. 6.35 utilization, row two has
        /// σm,y,d alone, and a text row shows k_crit and k_c,z to three decimals.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_3CombinedLTBAndBuckling_Fire model, Document document, LoadCombination loadCombination)
        {
            string utilizationEquation = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            string utilizationEquation4 = model.Eq6_35_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            string sigmaEquationShear = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);
            equationTable.AddTableRowWithImages(new EquationImage(utilizationEquation), null, new EquationImage(utilizationEquation4), null);
            // The bending stress row is written whatever the value of σm,y,d; this overload has no
            // non-zero checks.
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationShear), null);

            Paragraph para1 = new CustomParagraph($"k_{{crit}} = {model.Eq6_34_Kcrit.kCrit:N3}", null).Paragraph;
            Paragraph para2 = new CustomParagraph($"k_{{c,z}} = {model.Eq6_26_Kcz.kcz:N3}", null).Paragraph;
            equationTable.AddTableRowWithTextLeft(para1, para2);

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;
            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }
        #endregion

        #region Section 6.3.2 - Buckling(German NA) 

        /// <summary>
        /// German national annex check: the first row always pairs σm,y,d with NA 61. The NA 60
        /// image then goes to the first of the z-bending or compression rows that is written,
        /// followed by a row with k_crit, k_c,y and k_c,z.
        /// </summary>
        internal static void SetEquationToPdf(this Section6_3_3_GermanNAFire model, Document document, LoadCombination loadCombination)
        {
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);

            string sigmaEquationBendingY = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
            string utilizationEquation5 = model.EqNA61_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBendingY), null, new EquationImage(utilizationEquation5), null);

            string utilizationEquation = model.EqNA60_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            // Same hand-over as in the Section 6.3.2 overload: the NA 60 image is built once and
            // attached to the first qualifying row below.
            EquationImage utilizationEquation4 = new(utilizationEquation);

            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string sigmaEquationBendingZ = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBendingZ), null, utilizationEquation4, null);
                // After the z-bending row takes the NA 60 image, the variable is cleared so the
                // compression row gets null in that position.
                utilizationEquation4 = null!;
            }

            // The compression row needs a non-zero σc,0,d; if z bending is zero and compression is
            // non-zero, this row carries the NA 60 image.
            if (model.Eq_SigmaC0d.Sigma != 0)
            {
                string sigmaEquationCompression = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
                equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationCompression), null , utilizationEquation4, null);
            }

            Paragraph kCritCalc = new CustomParagraph($"k_{{crit}} = {model.Eq6_34_Kcrit.kCrit:N3}", null).Paragraph;
            Paragraph kcyCalc = new CustomParagraph(model.Eq6_25_Kcy.GetKcyText(), null).Paragraph;
            Paragraph kczCalc = new CustomParagraph(model.Eq6_26_Kcz.GetKczText(), null).Paragraph;
            equationTable.AddTableRowWithTextLeft(kCritCalc, kcyCalc, kczCalc);

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }

        #endregion

        #region 6_3_2 Imperfection CombinedBendingCompresisonLinearSummationFire

        /// <summary>
        /// Linear summation for combined bending and compression with imperfections: row one pairs
        /// σc,0,d with the model's own utilization equation, then each non-zero bending stress gets
        /// a row with no utilization.
        /// </summary>
        internal static void SetEquationToPdf(this LinearSummationFire model, Document document,  LoadCombination loadCombination)
        {
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);

            string sigmaEquationCompression = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);
            // Here the utilization LaTeX comes from the model itself rather than from one of its
            // equation properties.
            string utilizationEquation = model.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationCompression), null, new EquationImage(utilizationEquation), null);

            // The y-bending row is written before the z-bending row, each only when its Sigma is
            // non-zero.
            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                string sigmaEquationBendingZ = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBendingZ), null, null, null);
            }

            if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string sigmaEquationBendingY = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);
                equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBendingY), null, null, null);
            }

            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }
        #endregion

        #region 6_3_3 Full_Member_Check_General_Method_Fire

        /// <summary>
        /// General method check, where each reduction (Chi_LTB, Chi_y, Chi_z) may be null. It
        /// writes a row of critical loads for the reductions present and the stress rows paired
        /// with the utilizations present. A last row gives the factors for those reductions.
        /// </summary>
        internal static void SetEquationToPdf(this DecoupledGeneralMethodFire model, Document document, LoadCombination loadCombination)
        {
            double[] tableColumnWidth = [5, 7, 5];
            Table equationTable = TableFactory.SetupStandardDesignEquationTable(tableColumnWidth);

            // Three slots that are filled from the left; any slot left unfilled stays null in the
            // row.
            List<Paragraph?> para1 = [null,null,null];

            // 3 minus the number of nulls is the count of filled slots, which is the next free
            // index. Example: Chi_LTB null, Chi_y and Chi_z set gives N_cr,y in slot 0 (3 nulls)
            // and N_cr,z in slot 1 (2 nulls), leaving slot 2 null.
            if(model.Chi_LTB != null) para1[3 - para1.Count(item => item == null)] = new CustomParagraph($"M_{{cr}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Mcr)}", null).Paragraph;
            if(model.Chi_y != null) para1[3 - para1.Count(item => item == null)] = new CustomParagraph($"N_{{cr,y}} = {_unitService.ForceConverter.GetDisplayString(model.Ncr_y)}", null).Paragraph;
            if(model.Chi_z != null) para1[3 - para1.Count(item => item == null)] = new CustomParagraph($"N_{{cr,z}} = {_unitService.ForceConverter.GetDisplayString(model.Ncr_z)}", null).Paragraph;

            // Named arguments pass the three packed slots in order to the table extension.
            TableExtensions.AddTableRowWithTextLeft(equationTable, paragraph0:para1[0], paragraph1:para1[1], paragraph2: para1[2]);

            // Utilizations that exist are collected in a fixed order, NA 61, NA 60, Eq. 6.33, Eq.
            // 6.24, and handed out to stress rows in that order.
            List<string> utilizationList = [];
            if (model.EqNA61_LTBAndBucklingUtilization != null) utilizationList.Add(model.EqNA61_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
            if (model.EqNA60_LTBAndBucklingUtilization != null) utilizationList.Add(model.EqNA60_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
            if (model.Eq6_33_LTBUtilization != null) utilizationList.Add(model.Eq6_33_LTBUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
            if (model.Eq6_24_CombinedBendingBucklingUtilization != null) utilizationList.Add(model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));

            // i is the index of the next unused utilization, and each stress row that takes one
            // advances it.
            int i = 0;

            // σm,y,d comes first, so when it is non-zero it takes the first listed utilization. If
            // the list is empty, its row has null in place of a utilization image.
            if (model.Eq_SigmaMyd.Sigma != 0)
            {
                string sigmaEquationBending1 = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(_unitService.StressConverter);

                if (i < utilizationList.Count)
                {
                    string urEquation = utilizationList[i];
                    i++;
                    equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBending1), null, new EquationImage(urEquation), null);
                }
                else equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBending1), null, null, null);
            }

           // σm,z,d takes the next unused utilization. Example: with only NA 61 and Eq. 6.33
           // present and both bending stresses non-zero, the y row gets NA 61 and the z row gets
           // Eq. 6.33.
           if (model.Eq_SigmaMzd.Sigma != 0)
            {
                string sigmaEquationBending2 = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(_unitService.StressConverter);

                if (i < utilizationList.Count)
                {
                    string urEquation2 = utilizationList[i];
                    i++;
                    equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBending2), null, new EquationImage(urEquation2), null);
                }
                else equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationBending2), null, null, null);
            }
            
            // The compression row comes last and gets a utilization only if entries are still left
            // after the bending rows.
            if (model.Eq_SigmaC0d.Sigma != 0)
            {
                string sigmaEquationCompression = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(_unitService.StressConverter);

                if (i < utilizationList.Count)
                {
                    string urEquation3 = utilizationList[i];
                    i++;
                    equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationCompression), null, new EquationImage(urEquation3), null);
                }
                else equationTable.AddTableRowWithImages(new EquationImage(sigmaEquationCompression), null, null, null);
            }
            // Same left-packing as para1, so each factor lines up under the critical load for the
            // same reduction in the row above.
            List<Paragraph?> para2 = [null, null, null];

            // k_crit is read from Chi_LTB, and the values labelled k_cy and k_cz are the Chi
            // values of Chi_y and Chi_z, each to three decimals.
            if (model.Chi_LTB != null) para2[3 - para2.Count(item => item == null)] = new CustomParagraph($"k_{{crit}} = {model.Chi_LTB.kCrit:N3}", null).Paragraph;
            if (model.Chi_y != null) para2[3 - para2.Count(item => item == null)] = new CustomParagraph($"k_{{cy}} = {model.Chi_y.Chi:N3}", null).Paragraph;
            if (model.Chi_z != null) para2[3 - para2.Count(item => item == null)] = new CustomParagraph($"k_{{cz}} = {model.Chi_z.Chi:N3}", null).Paragraph;

            TableExtensions.AddTableRowWithTextLeft(equationTable, paragraph0: para2[0], paragraph1: para2[1], paragraph2: para2[2]);

            // As in the other overloads, the description and location paragraph come before the
            // table and are kept with it.
            document.LastSection.AddParagraph(model.Description, HeadingStyleSettings.EquationDescriptionHeadingStyle).Format.KeepWithNext = true;

            Paragraph st = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter), null).Paragraph;
            st.Format.KeepWithNext = true;
            document.LastSection.Add(st);
            document.LastSection.Add(equationTable);
        }
        #endregion
    }
}
