/*
 * Turns finished fire-design check models into blocks of a MigraDoc report. Each SetEquationToPdf
 * overload reads the model's LaTeX equation strings with computed results, renders them as
 * EquationImage cells of a standard design-equation table, and then appends a Heading4
 * description, a paragraph giving the sectional force location for the given load combination, and
 * the table or tables to the document's last section. The bending overloads also lay out canvases
 * of the charred section with its neutral axis, the strain diagram and the stress diagram.
 * SetFireParameters builds a table of damaged-zone parameters beside a heat-map image drawn by
 * GetSectionImage on a canvas that SetupCanvas has sized and laid out. Every method writes through
 * document.LastSection, so the caller must add a section before calling any of them.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Concrete.DesktopUI.Library.Adapters;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Documentation.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithStirrups;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using EvmeLia.Migradoc.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;
using BelveZa.Library.Models;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using EvmeLia.Migradoc.Standard.Library;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Concrete.Documentation.Library.Extensions;

/// <summary>
/// Internal extension methods for fire-design models and IDamagedZonesCalculator. All the overloads
/// share the same static unit service, so each value is formatted with its matching converter:
/// utilization, bending moment, force, geometry or x-axis position.
/// </summary>
internal static class IConcreteCalculation_Fire_Extensions
{
    /// <summary>
    /// Singleton unit service shared by every method here; each converter turns a raw result into a
    /// display string with its unit.
    /// </summary>
    private static readonly UnitService _unitService = UnitService.GetInstance();
    private static readonly DrawingServices _drawingServices = new();

    // Section 6.3 - Combined Torsion Bending (30.8)
    internal static void SetEquationToPdf(this Section6_3_CombinedTorsionBending_Fire model, Document document, LoadCombination LoadCombination)
    {
        // Utilization equation written with its numeric results filled in and formatted by the
        // utilization converter.
        var utilizationEquation = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        // Verbatim interpolated string in which the doubled braces produce literal LaTeX braces,
        // so the text reads M_{Rd,Reduced} = followed by the formatted reduced moment capacity.
        var resistingCapacity = $@"M_{{Rd,Reduced}} = {_unitService.BendingMomentConverter.GetDisplayString(model.MRd_Reduced)}";
        var resistingCapacityImage = new EquationImage(resistingCapacity);
        var utilizationImage = new EquationImage(utilizationEquation);

        // Three columns, with the middle one widest; the same widths are reused by the torsion and
        // shear overloads below.
        var columnWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
        // Capacity goes in the first slot and utilization in the third; null is passed for the
        // slots that get no image.
        table.AddTableRowWithImages(resistingCapacityImage, null, utilizationImage, null);

        // KeepWithNext keeps the heading on the same page as the location paragraph that follows
        // it.
        document.LastSection.AddParagraph(model.Description, StyleNames.Heading4).Format.KeepWithNext = true;
        // The location text for this check is formatted with the x-axis, bending moment and force
        // converters.
        var sectionForceLocationString = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter, _unitService.ForceConverter);
        var loadCasesPara = new CustomParagraph(sectionForceLocationString).Paragraph;
        // KeepWithNext on this paragraph keeps it with the equation table, so heading, location
        // and table do not split across a page break.
        loadCasesPara.Format.KeepWithNext = true;
        // Heading, location paragraph and then table: the Add calls set the order on the page, not
        // the order in which the objects were built.
        document.LastSection.Add(loadCasesPara);
        document.LastSection.Add(table);
    }
    
    //Section 6.3.3 Combined torsion, bending,torsion and shear in beams (30.9)
    internal static void SetEquationToPdf(this Section6_3_CombinedTorsionShearStirrup_Fire model, Document document, LoadCombination LoadCombination)
    {
        ((Section6_3_CombinedTorsionShearStirrup)model).SetEquationToPdf(document, LoadCombination);
    }

    // Section 6.3.3 - Combined Torsion/Brd, bending, torsion and shear with concrete contribution (Corresponds to NA(DK) 6.3.4(104)-(106))
    internal static void SetEquationToPdf(this Section6_3_CombinedTorsionShearStirrupConcrete_Fire model, Document document, LoadCombination LoadCombination)
    {
        ((Section6_3_CombinedTorsionShearStirrupConcrete)model).SetEquationToPdf(document, LoadCombination);
    }

    // Section 6.3.4 - Torsion longitudinal (30.10)
    internal static void SetEquationToPdf(this Section6_3_TorsionLongitudinal_Fire model, Document document, LoadCombination loadCombination)
    {
        // Same layout as the combined torsion-bending overload, except that the capacity T_Rd
        // comes as a full equation string from the model.
        var utilizationEquation = model.Eq_TorsionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var resistingCapacity = model.GetTRdEquationLatexStringWithResults(_unitService.BendingMomentConverter);
        var resistingCapacityImage = new EquationImage(resistingCapacity);
        var utilizationImage = new EquationImage(utilizationEquation);

        var columnWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
        table.AddTableRowWithImages(resistingCapacityImage, null, utilizationImage, null);

        document.LastSection.AddParagraph(model.Description, StyleNames.Heading4).Format.KeepWithNext = true;
        // Unlike the combined check, this location string gets no force converter, only x-axis
        // position and moment.
        var sectionForceLocationString = model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter);
        var loadCasesPara = new CustomParagraph(sectionForceLocationString).Paragraph;
        loadCasesPara.Format.KeepWithNext = true;
        document.LastSection.Add(loadCasesPara);
        document.LastSection.Add(table);
    }
    
    
    // Section 6.3.4 - Torsion stirrups (30.10)
    internal static void SetEquationToPdf(this Section6_3_TorsionStirrups_Fire model, Document document, LoadCombination loadCombination)
    {
        // The equations are read from the nested Section6_3_TorsionStirrups model, while the
        // description and location string come from the outer fire model.
        var utilizationEquation = model.Section6_3_TorsionStirrups.Eq_TorsionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var resistingCapacity = model.Section6_3_TorsionStirrups.GetTRdsEquationLatexStringWithResults(_unitService.BendingMomentConverter);
        // Maximum torsion capacity, shown on a separate row below the stirrup capacity.
        var resistingCapacityMax = model.Section6_3_TorsionStirrups.GetTRdMaxEquationLatexStringWithResults(_unitService.BendingMomentConverter);

        var resistingCapacityImage = new EquationImage(resistingCapacity);
        var resistingCapacityMaxImage = new EquationImage(resistingCapacityMax);
        var utilizationImage = new EquationImage(utilizationEquation);

        var columnWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
        // The first row holds only the stirrup capacity T_Rds; the second pairs T_Rd,max with the
        // utilization in the third slot, so the utilization sits beside the last capacity.
        table.AddTableRowWithImages(resistingCapacityImage, null, null, null);
        table.AddTableRowWithImages(resistingCapacityMaxImage, null, utilizationImage, null);

        document.LastSection.AddParagraph(model.Description, StyleNames.Heading4).Format.KeepWithNext = true;
        var sectionForceLocationString = model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.BendingMomentConverter);
        var loadCasesPara = new CustomParagraph(sectionForceLocationString).Paragraph;
        loadCasesPara.Format.KeepWithNext = true;
        document.LastSection.Add(loadCasesPara);
        document.LastSection.Add(table);
    }


    //Section 6.2.2 Biaxial shear without stirrups
    internal static void SetEquationToPdf(this Section6_2_2_WithoutStirrups_BiaxialShear_Fire model, Document document, LoadCombination loadCombination)
    {
        // Biaxial utilization combines the y and z shear checks shown in the four rows below.
        var biaxialUtilizationEquation = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        // The cast to the EN 1992-1-1 base type reaches Eq6_2a as declared on that base; the "y"
        // argument is the axis label put into the equation text.
        var eq6_2aY = ((BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups.Section6_2_2_WithoutStirrups_Base)model.Section6_2_2_WithoutStirrups_YAxis_Fire).Eq6_2a.GetEquationLatexStringWithResults(_unitService.ForceConverter, "y");
        var eq6_2bY = ((BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups.Section6_2_2_WithoutStirrups_Base)model.Section6_2_2_WithoutStirrups_YAxis_Fire).Eq6_2b.GetEquationLatexStringWithResults(_unitService.ForceConverter, "y");
        // Same two equations for the z-axis sub-model, labelled "z".
        var eq6_2aZ = ((BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups.Section6_2_2_WithoutStirrups_Base)model.Section6_2_2_WithoutStirrups_ZAxis_Fire).Eq6_2a.GetEquationLatexStringWithResults(_unitService.ForceConverter, "z");
        var eq6_2bZ = ((BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups.Section6_2_2_WithoutStirrups_Base)model.Section6_2_2_WithoutStirrups_ZAxis_Fire).Eq6_2b.GetEquationLatexStringWithResults(_unitService.ForceConverter, "z");

        var eq6_2aYImage = new EquationImage(eq6_2aY);
        var eq6_2bYImage = new EquationImage(eq6_2bY);
        var eq6_2aZImage = new EquationImage(eq6_2aZ);
        var eq6_2bZImage = new EquationImage(eq6_2bZ);
        var biaxialUtilizationImage = new EquationImage(biaxialUtilizationEquation);

        var columnWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
        // KeepTogether keeps all four rows of this table on one page.
        table.KeepTogether = true;
        // Rows run a then b for y, then a then b for z; the biaxial utilization is placed only on
        // the last row.
        table.AddTableRowWithImages(eq6_2aYImage, null, null, null);
        table.AddTableRowWithImages(eq6_2bYImage, null, null, null);
        table.AddTableRowWithImages(eq6_2aZImage, null, null, null);
        table.AddTableRowWithImages(eq6_2bZImage, null, biaxialUtilizationImage, null);

        document.LastSection.AddParagraph(model.Description, StyleNames.Heading4).Format.KeepWithNext = true;
        // Shear location strings use the force converter instead of the moment converter.
        var sectionForceLocationString = model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter);
        var loadCasesPara = new CustomParagraph(sectionForceLocationString).Paragraph;
        loadCasesPara.Format.KeepWithNext = true;

        document.LastSection.Add(loadCasesPara);
        document.LastSection.Add(table);
        
        // Only models that implement the Danish national annex interface get this extra paragraph,
        // and it is appended after the table.
        if (model is ISection6_2_2_WithoutStirrups_DKNA section6_2_2_WithoutStirrups_DKNA)
        {
            // If the arch-effect beta text is null, empty or whitespace, nothing is added, so no
            // blank paragraph appears.
            var eqString = section6_2_2_WithoutStirrups_DKNA.GetArchEffectBetaString(_unitService.XAxesConverter);
            if (!string.IsNullOrWhiteSpace(eqString))
            {
                document.LastSection.AddParagraph(eqString);
            }
        }
    }

    // Section 6.2.3 Biaxial shear with stirrups (30.11)
    internal static void SetEquationToPdf(this Section6_2_3_WithStirrups_BiaxialShear_Fire model, Document document, LoadCombination loadCombination)
    {
        // Same pattern as the shear case without stirrups, but each axis contributes only one
        // equation, Eq6_8.
        var biaxialUtilizationEquation = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        // The cast to the stirrup base type reaches Eq6_8 as declared there, with the axis label
        // "y"; the next line does the same for "z".
        var eq6_8Y = ((BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups.Section6_2_3_WithStirrups_Base)model.Section6_2_3_WithStirrups_YAxis_Fire).Eq6_8.GetEquationLatexStringWithResults(_unitService.ForceConverter, "y");
        var eq6_8Z = ((BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups.Section6_2_3_WithStirrups_Base)model.Section6_2_3_WithStirrups_ZAxis_Fire).Eq6_8.GetEquationLatexStringWithResults(_unitService.ForceConverter, "z");

        var eq6_8YImage = new EquationImage(eq6_8Y);
        var eq6_8ZImage = new EquationImage(eq6_8Z);
        var biaxialUtilizationImage = new EquationImage(biaxialUtilizationEquation);

        var columnWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
        // The y row has no utilization, and the z row carries the biaxial utilization in its third
        // slot.
        table.AddTableRowWithImages(eq6_8YImage, null, null, null);
        table.AddTableRowWithImages(eq6_8ZImage, null, biaxialUtilizationImage, null);

        document.LastSection.AddParagraph(model.Description, StyleNames.Heading4).Format.KeepWithNext = true;
        var sectionForceLocationString = model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter);
        var loadCasesPara = new CustomParagraph(sectionForceLocationString).Paragraph;
        loadCasesPara.Format.KeepWithNext = true;

        document.LastSection.Add(loadCasesPara);
        document.LastSection.Add(table);
    }

    // Section 6.2.3 Biaxial shear with stirrups and concrete section (30.12)
    internal static void SetEquationToPdf(this Section6_2_3_WithStirrupsConcrete_BiaxialShear_Fire model, Document document, LoadCombination loadCombination)
    {
        // Stirrup-plus-concrete variant with the same two-row layout as the stirrups-only
        // overload.
        var biaxialUtilizationEquation = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        // Reads Eq6_9 from the stirrup-plus-concrete base type of each axis sub-model, labelled
        // "y" and then "z".
        var eq6_6Y = ((BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups.Section6_2_3_WithStirrupsConcrete_Base)model.Section6_2_3_WithStirrupsConcrete_YAxis_Fire).Eq6_9.GetEquationLatexStringWithResults(_unitService.ForceConverter, "y");
        var eq6_6Z = ((BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups.Section6_2_3_WithStirrupsConcrete_Base)model.Section6_2_3_WithStirrupsConcrete_ZAxis_Fire).Eq6_9.GetEquationLatexStringWithResults(_unitService.ForceConverter, "z");

        var eq6_6YImage = new EquationImage(eq6_6Y);
        var eq6_6ZImage = new EquationImage(eq6_6Z);
        var biaxialUtilizationImage = new EquationImage(biaxialUtilizationEquation);

        var columnWidths = new double[] { 5, 7, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
        table.AddTableRowWithImages(eq6_6YImage, null, null, null);
        table.AddTableRowWithImages(eq6_6ZImage, null, biaxialUtilizationImage, null);

        document.LastSection.AddParagraph(model.Description, StyleNames.Heading4).Format.KeepWithNext = true;
        var sectionForceLocationString = model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter, _unitService.ForceConverter);
        var loadCasesPara = new CustomParagraph(sectionForceLocationString).Paragraph;
        loadCasesPara.Format.KeepWithNext = true;

        document.LastSection.Add(loadCasesPara);
        document.LastSection.Add(table);
    }

    /// <summary>
    /// Adds the biaxial bending and axial force calculation equations and related information to a PDF document, 
    /// including diagrams, capacity values, and section parameters.
    /// </summary>
    /// <param name="model">The biaxial bending and axial force calculation model.</param>
    /// <param name="document">The PDF document to add the content to.</param>
    /// <param name="loadCombination">The load combination for which the calculations are performed.</param>
    internal static void SetEquationToPdf(this FigureB_2_BiaxialBendingAndAxialForce model, Document document, LoadCombination loadCombination)
    {
        // Three results are shown side by side: the resulting moment equation, the capacity M_Rd
        // and the utilization.
        var biaxialUtilizationEquation = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var resultingMoment = model.ResultingMomentEquation.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
        // The doubled braces again emit literal LaTeX braces around the subscript Rd.
        var resultingMomentCapacity = $@"M_{{Rd}}={_unitService.BendingMomentConverter.GetDisplayString(model.MRd)}";

        var resultingMomentImage = new EquationImage(resultingMoment);
        var resultingCapacityImage = new EquationImage(resultingMomentCapacity);
        var biaxialUtilizationImage = new EquationImage(biaxialUtilizationEquation);

        // The widths here put the wide column first, because the resulting moment equation is the
        // longest item in the row.
        var columnWidths = new double[] { 7, 5, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
        // KeepTogether stops this single-row table from splitting across pages.
        table.KeepTogether = true;
        table.AddTableRowWithImages(resultingMomentImage, resultingCapacityImage, biaxialUtilizationImage, null);

        //setup Image
        double canvas = 240;
        // Canvas of the original concrete section together with the damaged zones from the fire
        // calculation and the computed neutral axis, drawn at the size in canvas.
        var charredNeutralCanvas = model.ConcreteSectionCalculator.GetCharredNeutralCanvas(model.BeamSectionOriginal.ConcreteSection, model.DamagedZonesCalculator, canvas);
        // Strain and stress diagrams come from the same section calculator, so all three pictures
        // describe one solution.
        Canvas strainCanvas = model.ConcreteSectionCalculator.GetStrainCanvas(canvas);
        Canvas stressCanvas = model.ConcreteSectionCalculator.GetStressCanvas(canvas);
        // Three image columns plus a narrow fourth column.
        double[] columnWidthsDiagram = { 5, 5, 5, 2 };
        var imageTable = TableFactory.SetupStandardDesignEquationTable(columnWidthsDiagram);
        imageTable.KeepTogether = true;
        var row = imageTable.AddRow();
        // Each canvas becomes an image 5.0cm wide in the PDF.
        var charredNeutralImage = new ImageData(charredNeutralCanvas, "5.0cm");
        var strainImage = new ImageData(strainCanvas, "5.0cm");
        var stressImage = new ImageData(stressCanvas, "5.0cm");

        // The section and strain images are left-aligned and the stress image is right-aligned,
        // all centred vertically in their cells.
        row.Cells[0].AddParagraph().Add(charredNeutralImage.GetMigradocImage());
        row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
        row.Cells[0].VerticalAlignment = VerticalAlignment.Center;

        row.Cells[1].AddParagraph().Add(strainImage.GetMigradocImage());
        row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
        row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
        row.Cells[2].AddParagraph().Add(stressImage.GetMigradocImage());
        row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
        row.Cells[2].VerticalAlignment = VerticalAlignment.Center;

        // Result row with neutral axis depth, angle and concrete strain text; the fourth column
        // stays empty.
        double[] columnWidthsResults = { 4, 4, 4, 5 };
        var resultTable = TableFactory.SetupStandardDesignEquationTable(columnWidthsResults);
        resultTable.KeepTogether = true;
        var row1 = resultTable.AddRow();
        // Neutral axis depth is formatted with the geometry converter.
        row1.Cells[0].AddParagraph("x=" + _unitService.GeometryConverter.GetDisplayString(model.ConcreteSectionCalculator.GetNeutralAxisDepth()));
        row1.Cells[0].Format.Alignment = ParagraphAlignment.Left;
        row1.Cells[0].VerticalAlignment = VerticalAlignment.Center;

        // The angle is rounded to two decimals before the test, so 179.996 becomes 180.00 and is
        // hidden, while 37.418 becomes 37.42 and is shown.
        double angle = Math.Round(model.ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees(), 2);
        // At 0, 180 or -180 degrees no angle text is written and cell 1 stays empty.
        if (angle != 0 && angle != 180 && angle != -180)
        {
            // The number is formatted with the relative deflection converter's display double, and
            // a degree sign is appended by hand.
            row1.Cells[1].AddParagraph($"Neutral axis angle={_unitService.RelativeDeflectionConverter.GetDisplayDouble(angle)}°");
            row1.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            row1.Cells[1].VerticalAlignment = VerticalAlignment.Center;
        }
        // Concrete strain text goes in cell 2 as a CustomParagraph.
        row1.Cells[2].Add(new CustomParagraph(model.ConcreteSectionCalculator.GetEpsilonCText()).Paragraph);
        // The tables above exist only as objects so far; they reach the document in the Add order
        // below, after the heading and location paragraph.
        document.LastSection.AddParagraph(model.Description, StyleNames.Heading4).Format.KeepWithNext = true;

        var loadCasesPara = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination,
            _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph;
        loadCasesPara.Format.KeepWithNext = true;
        document.LastSection.Add(loadCasesPara);
        // Order on the page is diagrams, then equation row, then neutral-axis results.
        document.LastSection.Add(imageTable);
        document.LastSection.Add(table);
        document.LastSection.Add(resultTable);
    }

    /// <summary>
    /// Variant that uses two separate calculators, one for pure My and one for pure Mz, with a
    /// combined utilization equation taken from Eq_5_39CombinedBendingUtilization.
    /// </summary>
    internal static void SetEquationToPdf(this FigureB_2_BiaxialBendingAndAxialForce_5_8_9 model, Document document, LoadCombination loadCombination)
    {
        var combinedBendingUtilizationEquation = model.Eq_5_39CombinedBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        var resultTableMoment = new EquationImage(combinedBendingUtilizationEquation);

        double[] columnWidthsResults = { 7, 5, 5 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidthsResults);
        table.KeepTogether = true;
        // The row returned by the helper already holds the utilization image in cell 2, and cells
        // 0 and 1 are filled with text afterwards.
        var row = table.AddTableRowWithImages(null, null, resultTableMoment, null);
        // M_y,Rd comes from the pure My solution, and the next cell shows M_z,Rd from the pure Mz
        // solution.
        row.Cells[0].Add(new CustomParagraph($@"M_{{y,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.MyRd)}").Paragraph);
        row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
        row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
        row.Cells[1].Add(new CustomParagraph($@"M_{{z,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.MzRd)}").Paragraph);
        row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
        row.Cells[1].VerticalAlignment = VerticalAlignment.Center;

        var row1 = table.AddRow();
        // MergeDown = 1 lets the utilization cell in the first row also span the second row, so it
        // stands beside both rows of capacities.
        row.Cells[2].MergeDown = 1;
        // N_Rd is formatted with the force converter.
        row1.Cells[0].Add(new CustomParagraph($@"N_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(model.NRd)}").Paragraph);
        row1.Cells[0].Format.Alignment = ParagraphAlignment.Left;
        row1.Cells[0].VerticalAlignment = VerticalAlignment.Center;
        // The exponent a is shown as plain text with two decimals; the "N2" format uses the
        // current culture's separators.
        row1.Cells[1].AddParagraph("a = " + model.a.ToString("N2"));
        row1.Cells[1].Format.Alignment = ParagraphAlignment.Left;
        row1.Cells[1].VerticalAlignment = VerticalAlignment.Center;

        //setup Image
        double canvas = 240;
        // Both sets of canvases use the same original section and damaged zones and differ only in
        // which calculator's solution is drawn.
        var charredNeutralCanvasPureMy = model.ConcreteSectionCalculatorPureMy.GetCharredNeutralCanvas(model.BeamSectionOriginal.ConcreteSection, model.DamagedZonesCalculator, canvas);
        Canvas strainCanvasPureMy = model.ConcreteSectionCalculatorPureMy.GetStrainCanvas(canvas);
        Canvas stressCanvasPureMy = model.ConcreteSectionCalculatorPureMy.GetStressCanvas(canvas);

        // Canvases for the pure Mz solution, at the same size as the pure My ones.
        var charredNeutralCanvasPureMz = model.ConcreteSectionCalculatorPureMz.GetCharredNeutralCanvas(model.BeamSectionOriginal.ConcreteSection, model.DamagedZonesCalculator, canvas);
        Canvas strainCanvasPureMz = model.ConcreteSectionCalculatorPureMz.GetStrainCanvas(canvas);
        Canvas stressCanvasPureMz = model.ConcreteSectionCalculatorPureMz.GetStressCanvas(canvas);
        double[] columnWidthsDiagram = { 5, 5, 5, 2 };
        // The first image table holds the pure My diagrams, and the second, built the same way,
        // holds the pure Mz diagrams.
        var imageTable = TableFactory.SetupStandardDesignEquationTable(columnWidthsDiagram);
        imageTable.KeepTogether = true;
        var rowCharredNeutral = imageTable.AddRow();
        var charredNeutralImageMy = new ImageData(charredNeutralCanvasPureMy, "5.0cm");
        var strainImageMy = new ImageData(strainCanvasPureMy, "5.0cm");
        var stressImageMy = new ImageData(stressCanvasPureMy, "5.0cm");

        // Same alignment as the biaxial overload: section and strain images left, stress image
        // right.
        rowCharredNeutral.Cells[0].AddParagraph().Add(charredNeutralImageMy.GetMigradocImage());
        rowCharredNeutral.Cells[0].Format.Alignment = ParagraphAlignment.Left;
        rowCharredNeutral.Cells[0].VerticalAlignment = VerticalAlignment.Center;

        rowCharredNeutral.Cells[1].AddParagraph().Add(strainImageMy.GetMigradocImage());
        rowCharredNeutral.Cells[1].Format.Alignment = ParagraphAlignment.Left;
        rowCharredNeutral.Cells[1].VerticalAlignment = VerticalAlignment.Center;
        rowCharredNeutral.Cells[2].AddParagraph().Add(stressImageMy.GetMigradocImage());
        rowCharredNeutral.Cells[2].Format.Alignment = ParagraphAlignment.Right;
        rowCharredNeutral.Cells[2].VerticalAlignment = VerticalAlignment.Center;

        //Second table of images
        var imageTableMz = TableFactory.SetupStandardDesignEquationTable(columnWidthsDiagram);
        imageTableMz.KeepTogether = true;
        // Row for the pure Mz images in the second table.
        var rowCharredNeutral1 = imageTableMz.AddRow();
        var charredNeutralImageMz = new ImageData(charredNeutralCanvasPureMz, "5.0cm");
        var strainImageMz = new ImageData(strainCanvasPureMz, "5.0cm");
        var stressImageMz = new ImageData(stressCanvasPureMz, "5.0cm");

        // The pure Mz images use the same cell alignment as the pure My row above.
        rowCharredNeutral1.Cells[0].AddParagraph().Add(charredNeutralImageMz.GetMigradocImage());
        rowCharredNeutral1.Cells[0].Format.Alignment = ParagraphAlignment.Left;
        rowCharredNeutral1.Cells[0].VerticalAlignment = VerticalAlignment.Center;

        rowCharredNeutral1.Cells[1].AddParagraph().Add(strainImageMz.GetMigradocImage());
        rowCharredNeutral1.Cells[1].Format.Alignment = ParagraphAlignment.Left;
        rowCharredNeutral1.Cells[1].VerticalAlignment = VerticalAlignment.Center;
        rowCharredNeutral1.Cells[2].AddParagraph().Add(stressImageMz.GetMigradocImage());
        rowCharredNeutral1.Cells[2].Format.Alignment = ParagraphAlignment.Right;
        rowCharredNeutral1.Cells[2].VerticalAlignment = VerticalAlignment.Center;

        // Page order is heading, location, My diagrams, Mz diagrams and then the capacity and
        // utilization table.
        document.LastSection.AddParagraph(model.Description, StyleNames.Heading4).Format.KeepWithNext = true;

        var loadCasesPara = new CustomParagraph(model.GetSectionalForceLocationString(loadCombination, _unitService.XAxesConverter,
            _unitService.ForceConverter, _unitService.BendingMomentConverter)).Paragraph;
        loadCasesPara.Format.KeepWithNext = true;
        document.LastSection.Add(loadCasesPara);
        document.LastSection.Add(imageTable);
        document.LastSection.Add(imageTableMz);
        document.LastSection.Add(table);
    }

    /// <summary>
    /// Lists the fire parameters of the damaged-zone calculation in the first two columns, with a
    /// section heat-map image in the third column spanning the rows.
    /// </summary>
    internal static void SetFireParameters(this IDamagedZonesCalculator model, Document document)
    {
        double[] columnWidths = new[] { 5.0, 4, 8.0 };
        var table = TableFactory.SetupStandardDesignEquationTable(columnWidths);
        // The header row is kept because its third cell later receives the image.
        var row = table.AddTableRowWithBoldHeaderText("Fire Parameters", StyleNames.Heading4, 1);

        var parameters = model.GetDisplayParameters();
        ImageData? sectionImage = null;

        // Each parameter is a label and a symbol name with a value, and every value is formatted
        // with the geometry converter as "name = value".
        foreach ((string label, string name, double value) in parameters)
        {
            string display = name + " = " + _unitService.GeometryConverter.GetDisplayString(value);
            table.AddTableRowWithCustomTextLeftLeft(label, display);
        }

        // One extra row is added after the parameters, so the merged image cell has one more row
        // to span.
        table.AddRow();
        // The image is drawn from the calculator's Annex A temperature data and its concrete
        // section.
        sectionImage = GetSectionImage(model.AnnexA, model.ConcreteSection);

        row.Cells[2].AddParagraph().Add(sectionImage.GetMigradocImage());
        // Counting from the header row, Rows.Count - 1 further rows reach the last row when the
        // header is the first row; with 3 parameters there are 5 rows, so MergeDown is 4.
        row.Cells[2].MergeDown = table.Rows.Count - 1;
        row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
        row.Cells[2].VerticalAlignment = VerticalAlignment.Top;

        document.LastSection.Add(table);
    }

    /// <summary>
    /// Draws a heat map of the section on a new, laid-out canvas and wraps it as an image 6.0cm
    /// wide.
    /// </summary>
    private static ImageData GetSectionImage(AnnexA annexA, IConcreteSection concreteSection)
    {
        var canvas = new Canvas();
        // The canvas must be sized and laid out before drawing, so SetupCanvas runs first.
        SetupCanvas(canvas);

        var drawingService = new HeatMapDrawingService();
        // The adapter converts the concrete section into the view-model form that the heat-map
        // drawing service takes.
        var viewModelSection = IConcreteViewModelAdapter.GetIConcreteViewModel(concreteSection);
        drawingService.SetHeatMap(canvas, annexA, viewModelSection, false, true);
        return new ImageData(canvas, "6.0cm");
    }

    /// <summary>
    /// Sets a fixed 280 by 280 transparent canvas and runs WPF Measure and Arrange, so the canvas
    /// has a laid-out size while it is not hosted in any window.
    /// </summary>
    private static void SetupCanvas(Canvas canvas)
    {
        canvas.Width = 280;
        canvas.Height = 280;
        canvas.Background = Brushes.Transparent;
        // Casting the heights to int truncates them; 280 passes through unchanged.
        var size = new System.Windows.Size { Height = (int)canvas.Height, Width = (int)canvas.Width };
        // Measure must come before Arrange in WPF layout; the arrange rectangle starts at the
        // origin and has the same size.
        canvas.Measure(size);
        var rect = new System.Windows.Rect(size);
        canvas.Arrange(rect);
    }

}
