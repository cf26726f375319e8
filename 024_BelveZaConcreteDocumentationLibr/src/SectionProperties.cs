/*
 * Builds a table summarising the concrete and reinforcement material properties beside a drawing
 * of the cross-section, and appends it to the document's last section. UseStirrups chooses the
 * layout: seven columns with an extra stirrup block, or five columns without one. Row 0 is a
 * spacer. Row 1 holds the "Concrete" and "Reinforcement" group headers and row 2 the
 * "Longitudinal" and "Stirrups" subheaders. Rows 3 to 6 hold property labels and values, and row 7
 * is a closing row. The last column holds the section image, rendered onto a WPF Canvas by
 * DrawingServices and merged down over every row.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using CustomParagraph = EvmeLia.Migradoc.Standard.Library.Models.CustomParagraph;

using System.Windows.Controls;

namespace BelveZa.Concrete.Documentation.Library;
public static class SectionProperties
{
    /// <summary>
    /// One static instance is shared by every call of this static class.
    /// </summary>
    private static readonly DrawingServices _drawingServices = new();

    public static void SetSectionProperties(Document document, IConcreteViewModel concreteBeam, ConcreteSectionSummerieViewModel concreteSection)
    {
        // The document must already have a last section; unlike ConcreteEquations, this method
        // does not check for one.
        Table table = GetConcreteSectionTable(concreteBeam, concreteSection);

        document.LastSection.Add(table);
    }

    private static ImageData getSectionImage(IConcreteViewModel concreteBeam)
    {
        // The canvas is never placed in a window, so its 400 by 400 size is set explicitly and its
        // actual size is updated before drawing on it.
        Canvas canvasForDrawing = new()
        {
            Height = 400,
            Width = 400,
        };
        canvasForDrawing.UpdateCanvasActualSize();

        _drawingServices.GetDrawing(canvasForDrawing, concreteBeam, true, false, false);

        // The rendered canvas is wrapped as an image 6.6cm wide for the last column.
        return new(canvasForDrawing, "6.6cm");
    }

    private static Table GetConcreteSectionTable(IConcreteViewModel concreteBeam, ConcreteSectionSummerieViewModel concreteSection)
    {
        double[] columnWidths;
        if (concreteSection.UseStirrups)
        {
            // Both layouts sum to 17, so the table keeps the same overall width with or without
            // the stirrup columns.
            columnWidths = new[] { 2.2, 1.8, 1.2, 1.8, 1.2, 1.8, 7 };
        }
        else
        {
            columnWidths = new[] { 2.2, 1.8, 2, 2, 9 };
        }

        Table table = TableFactory.SetupStandardDesignEquationTable(columnWidths);

        // Row 0 has no side borders and later carries the start of the merged image cell.
        Row row = table.AddRow();
        row.Borders.Left.Width = 0d;
        row.Borders.Right.Width = 0d;

        table.AddRow();
        // Cells 0-1 are merged for "Concrete" and cells 2-3 for "Reinforcement"; with stirrups,
        // the second merge is widened further down.
        table.Rows[1].Cells[0].MergeRight = 1;
        table.Rows[1].Cells[2].MergeRight = 1;

        table.Rows[1].Cells[0].AddParagraph("Concrete");
        table.Rows[1].Cells[0].Format.Alignment = ParagraphAlignment.Center;

        table.Rows[1].Cells[2].AddParagraph("Reinforcement");
        table.Rows[1].Cells[2].Format.Alignment = ParagraphAlignment.Center;

        table.Rows[1].Borders.Top.Width = 0.75;
        // The image column is excluded from the header border and the shading so that only the
        // property grid appears boxed.
        table.Rows[1].Cells[table.Columns.Count - 1].Borders.Top.Color = Colors.Transparent;
        table.Rows[1].Cells[2].Borders.Bottom.Width = 0.75;

        var row2 = table.AddRow();
        row2.Cells[2].MergeRight = 1;
        row2.Cells[2].AddParagraph("Longtitudinal");
        row2.Cells[2].Format.Alignment = ParagraphAlignment.Center;
        row2.Borders.Bottom.Width = 0.75;

        table.Rows[1].Shading.Color = Colors.LightGray;
        table.Rows[2].Shading.Color = Colors.LightGray;
        table.Rows[1].Cells[table.Columns.Count - 1].Shading.Color = Colors.Transparent;
        table.Rows[2].Cells[table.Columns.Count - 1].Shading.Color = Colors.Transparent;

        if (concreteSection.UseStirrups)
        {
            row2.Cells[4].MergeRight = 1;
            row2.Cells[4].AddParagraph("Stirrups");
            row2.Cells[4].Format.Alignment = ParagraphAlignment.Center;

            // MergeRight = 3 makes "Reinforcement" span cells 2 to 5, covering both the
            // longitudinal and the stirrup blocks.
            table.Rows[1].Cells[2].MergeRight = 3;
        }

        var row3 = table.AddRow();
        row3.Cells[0].AddParagraph(concreteSection.fckTitle);
        row3.Cells[1].AddParagraph(concreteSection.fck);

        var row4 = table.AddRow();
        row4.Cells[0].AddParagraph("Cement");
        row4.Cells[1].AddParagraph(concreteSection.CementClass);

        var row5 = table.AddRow();
        row5.Cells[0].AddParagraph("Aggregate");
        row5.Cells[1].AddParagraph(concreteSection.ConcreteAggregate);

        // Row 6 is created here but has no label, so the reinforcement class values sit directly
        // under the Type row.
        var row6 = table.AddRow();
        row3.Cells[2].Add(new CustomParagraph("f_{yk}").Paragraph);
        row3.Cells[3].AddParagraph(concreteSection.LongitudinalReinforcementsFyk);

        row4.Cells[2].Add(new CustomParagraph("E_{s}").Paragraph);
        row4.Cells[3].AddParagraph(concreteSection.LongitudinalReinforcementsEs);

        row5.Cells[2].AddParagraph("Type");
        row5.Cells[3].AddParagraph(concreteSection.LongitudinalReinforcementsType);

        row6.Cells[3].AddParagraph(concreteSection.LongitudinalReinforcementsClass);

        if (concreteSection.UseStirrups)
        {
            row3.Cells[4].Add(new CustomParagraph("f_{yk}").Paragraph);
            row3.Cells[5].AddParagraph(concreteSection.StirrupsFyk);

            row4.Cells[4].Add(new CustomParagraph("E_{s}").Paragraph);
            row4.Cells[5].AddParagraph(concreteSection.StirrupsEs);

            row5.Cells[4].AddParagraph("Type");
            row5.Cells[5].AddParagraph(concreteSection.StirrupsType);

            row6.Cells[5].AddParagraph(concreteSection.StirrupsClass);

            table.Columns[4].Format.Alignment = ParagraphAlignment.Left;
            table.Columns[5].Format.Alignment = ParagraphAlignment.Right;
            // Draws the vertical divider between the longitudinal block and the stirrup block.
            table.Columns[3].Borders.Right.Width = 0.75;
        }

        // Evaluates to 6 with stirrups and 4 without; lastColumnNo - 1 is the last property column
        // (5 or 3), whose right edge borders the image.
        int lastColumnNo = table.Columns.Count - 1;

        table.Columns[1].Borders.Right.Width = 0.75;
        table.Columns[2].Borders.Left.Width = 0.75;
        table.Columns[0].Borders.Left.Width = 0.75;
        table.Columns[lastColumnNo - 1].Borders.Right.Width = 0.75;

        table.Columns[0].Format.Alignment = ParagraphAlignment.Left;
        table.Columns[1].Format.Alignment = ParagraphAlignment.Right;
        table.Columns[2].Format.Alignment = ParagraphAlignment.Left;
        table.Columns[3].Format.Alignment = ParagraphAlignment.Right;

        // This is the eighth row (index 7); it has no side borders and closes the grid.
        var row11 = table.AddRow();
        row11.Borders.Right.Width = 0;
        row11.Borders.Left.Width = 0;

        var imageData = getSectionImage(concreteBeam);
        table.Rows[0].Cells[lastColumnNo].AddParagraph().Add(imageData.GetMigradocImage());
        // Must run after the last row is added: Rows.Count - 1 is 7, so the image cell spans rows
        // 0 to 7.
        table.Rows[0].Cells[lastColumnNo].MergeDown = table.Rows.Count - 1;
        table.Rows[0].Cells[lastColumnNo].Format.Alignment = ParagraphAlignment.Right;
        table.Rows[0].Cells[lastColumnNo].VerticalAlignment = VerticalAlignment.Top;

        // The top border of row 7 draws the bottom edge of the property grid.
        table.Rows[7].Borders.Top.Width = 0.75;
        if (concreteSection.UseStirrups)
        {
            // Clears the longitudinal/stirrup divider in the closing row so it does not extend
            // below the grid.
            table.Rows[7].Cells[3].Borders.Right.Width = 0;
            table.Rows[7].Cells[4].Borders.Left.Width = 0;
        }

        return table;
    }
}
