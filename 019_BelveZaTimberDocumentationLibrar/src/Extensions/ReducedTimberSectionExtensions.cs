/*
 * Writes the fire-design results of a reduced timber cross-section into a MigraDoc document as one
 * table. SetFireProperties builds a five-column equation table and fills it with the modification
 * factor and charring depths, then with the reduced section's name and parameters, all formatted
 * through shared unit converters. It then styles the first row as headings, aligns the columns and
 * places the section image in column 2 of the first row, merged down across every row. The
 * finished table is appended to the document's last section.
 */
using BelveZa.Timber.Documentation.Library.Models;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Documentation.Library.Settings;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Library.Models;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace BelveZa.Timber.Documentation.Library.Extensions;

internal static class ReducedTimberSectionExtensions
{
    /// <summary>
    /// One UnitService instance, shared by every call, whose converters set the units and
    /// formatting of all lengths, areas, section moduli and moments of inertia shown.
    /// </summary>
    private static readonly UnitService _unitService = UnitService.GetInstance();

    /// <summary>
    /// Sett w ferdige properties i section som hører til brannmessige beregninger
    /// </summary>
    internal static void SetFireProperties(this Section4_2_2Base model, Document document, double kModfi, ImageData reducedTimberSection)
    {
        // One weight per column: the code below addresses columns 0 to 4, with column 2 kept for
        // the image.
        double[] tableWeights = { 4.75, 3.75, 4.5, 0.9, 3.1 };

        Table tableEquation = TableFactory.SetupStandardDesignEquationTable(tableWeights);

        TableValues reducedTimberSectionTableValues = new(3);

        reducedTimberSectionTableValues.Add((model.ReducedTimberSection.GetSectionName(), ""));
        reducedTimberSectionTableValues.AddRange(model.ReducedTimberSection.GetSectionParemeters(_unitService.GeometryConverter, _unitService.AreaConverter, _unitService.SectionModulusConverter, _unitService.MomentOfInertiaConverter));

        TableValues tableValues = new(0);
        tableValues.Add(("Fire Parameters", ""));
        // Two decimals, so a factor of 0.8 is shown as k_{mod,fi} = 0.80.
        tableValues.Add(("Modification factor", "k_{mod,fi} = " + kModfi.ToString("n2")));
        tableValues.Add(("Notional charring depth", "d_{char,n} = " + _unitService.GeometryConverter.GetDisplayString(model.Eq3_2Dchar_n.d_char_n)));
        tableValues.Add(("Charring left", "d_{ef,left} = " + _unitService.GeometryConverter.GetDisplayString(model.Eq4_1DefLeft.d_ef)));
        tableValues.Add(("Charring right", "d_{ef,right} = " + _unitService.GeometryConverter.GetDisplayString(model.Eq4_1DefRight.d_ef)));
        tableValues.Add(("Charring top", "d_{ef,top} = " + _unitService.GeometryConverter.GetDisplayString(model.Eq4_1DefTop.d_ef)));
        tableValues.Add(("Charring bottom", "d_{ef,bottom} = " + _unitService.GeometryConverter.GetDisplayString(model.Eq4_1DefBottom.d_ef)));

        tableValues.InsertValuesInTable(tableEquation);
        reducedTimberSectionTableValues.InsertValuesInTable(tableEquation);

        // Row 0 carries the headings, so cell 0 is widened over column 1 and cell 3 over column 4,
        // both in the heading style.
        tableEquation.Rows[0].Cells[0].MergeRight = 1;
        tableEquation.Rows[0].Cells[0].Style = HeadingStyleSettings.EquationDescriptionHeadingStyle;
        tableEquation.Rows[0].Cells[3].MergeRight = 1;
        tableEquation.Rows[0].Cells[3].Style = HeadingStyleSettings.EquationDescriptionHeadingStyle;

        tableEquation.Columns[0].Format.Alignment = ParagraphAlignment.Left;
        tableEquation.Columns[1].Format.Alignment = ParagraphAlignment.Left;
        tableEquation.Columns[3].Format.Alignment = ParagraphAlignment.Left;
        tableEquation.Columns[4].Format.Alignment = ParagraphAlignment.Right;

        // Adds an empty last row, which the image merge below also spans.
        tableEquation.AddRow();

        tableEquation.Rows[0].Cells[2].AddParagraph().Add(reducedTimberSection.GetMigradocImage());
        // MergeDown counts the rows below row 0, so Rows.Count - 1 stretches the image to the last
        // row. For example, 8 rows give MergeDown = 7, covering rows 0 to 7. It must run after
        // AddRow so that the added row is included.
        tableEquation.Rows[0].Cells[2].MergeDown = tableEquation.Rows.Count - 1;
        tableEquation.Rows[0].Cells[2].Format.Alignment = ParagraphAlignment.Right;
        tableEquation.Rows[0].Cells[2].VerticalAlignment = VerticalAlignment.Top;


        document.LastSection.Add(tableEquation);
    }
}
