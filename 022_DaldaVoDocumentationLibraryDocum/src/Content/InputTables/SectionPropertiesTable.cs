/*
 * Builds the MigraDoc table for column section properties in one of three layouts (steel, timber
 * or concrete) and returns it inside a TableData with the shared heading and an estimated height.
 * GetTableData picks the layout from the type of the first input row and passes on only rows of
 * that type. Each builder starts from the standard input table, whose first row is the header, and
 * fills one or more rows per section. It then sums line heights and padding from the StyleService
 * singleton to estimate how tall the table will be.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Concrete.DesktopUI.Library.Models;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables
{
    internal class SectionPropertiesTable
    {
        /// <summary>
        /// Supplies the line height, the normal font and the line-count estimates used by the
        /// height calculations below.
        /// </summary>
        private readonly StyleService _styleService = StyleService.GetInstance();

        private string heading = "Column Properties";

        /// <summary>
        /// Returns null for null or empty input, or when the first row is none of the three known
        /// kinds. A mixed input is cut down by OfType, so with a steel first row any timber or
        /// concrete rows are dropped.
        /// </summary>
        internal TableData GetTableData(IEnumerable<SectionPropertiesTableRowModel> input)
        { 
            if(input != null && input.Any())
            {
                switch (input.First())
                {
                    case SteelPropertiesTableRowModel:
                        var steelTableData = GetSteelPropertiesTableData(input.OfType<SteelPropertiesTableRowModel>());
                        return steelTableData;
                    case TimberPropertiesTableRowModel:
                        var timberTableData = GetTimberSectionTableData(input.OfType<TimberPropertiesTableRowModel>());
                        return timberTableData;
                    case ConcretePropertiesTableRowModel:
                        var concreteTableData = GetConcreteSectionTable(input.OfType<ConcretePropertiesTableRowModel>());
                        return concreteTableData;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses two columns, for the section name and the steel grade. Its height counts estimated
        /// wrapped lines through GetTableLines rather than rows, so a section name that wraps
        /// raises the height.
        /// </summary>
        internal TableData GetSteelPropertiesTableData(IEnumerable<SteelPropertiesTableRowModel> sections)
        {
            double[] cols = {3, 5};
            var dataTable = TableFactory.SetupStandardInputTable(cols);

            dataTable.Rows[0].Cells[0].AddParagraph("Section");
            dataTable.Rows[0].Cells[1].AddParagraph("Steel Grade");

            foreach (SteelPropertiesTableRowModel section in sections)
            {
                Row row = dataTable.AddRow();
                row.Cells[0].AddParagraph(section.Section.InsertBreaksAfterSlash());
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[1].AddParagraph(section.SteelGrade);
                row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            }

            int tableLines = GetTableLines(dataTable);
            // Height is the line count times the line height, plus one padding per row boundary:
            // with three rows of one line each, 3 × lineHeight + 4 × LineHeightPadding.
            double tableHeight = (tableLines * (_styleService.GetNormalStyleLineHeight())) + ((dataTable.Rows.Count + 1) * Constants.LineHeightPadding);

            TableData tableData = new TableData() { Table = dataTable, Heading = heading, TotalHeight = tableHeight };
            return tableData;
        }

        /// <summary>
        /// Same two-column layout as the steel table with the widths swapped, but the height here
        /// assumes one line per row.
        /// </summary>
        internal TableData GetTimberSectionTableData(IEnumerable<TimberPropertiesTableRowModel> sections)
        {
            double[] cols = {5, 3};
            var dataTable = TableFactory.SetupStandardInputTable(cols);

            dataTable.Rows[0].Cells[0].AddParagraph("Section");
            dataTable.Rows[0].Cells[1].AddParagraph("Material");

            foreach (TimberPropertiesTableRowModel section in sections)
            {
                Row row = dataTable.AddRow();
                row.Cells[0].AddParagraph(section.Section);
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[1].AddParagraph(section.TimberGrade);
                row.Cells[1].Format.Alignment= ParagraphAlignment.Left;
            }

            double tableHeight = (dataTable.Rows.Count * (_styleService.GetNormalStyleLineHeight())) + ((dataTable.Rows.Count + 1) * Constants.LineHeightPadding);

            TableData tableData = new TableData() { Table = dataTable, Heading = heading, TotalHeight = tableHeight };
            return tableData;
        }

        /// <summary>
        /// Lays out three label/value column pairs (concrete, stirrups and reinforcement). A
        /// section's entries stack downwards from its main row, filling rows that an earlier column
        /// already added before appending new ones.
        /// </summary>
        internal TableData GetConcreteSectionTable(IEnumerable<ConcretePropertiesTableRowModel> sections)
        {
            double[] cols = { 1.3, 1.3, 1.3, 1.3, 1.4, 1.4 };
            var dataTable = TableFactory.SetupStandardInputTable(cols);

            // Each header spans its pair of columns, so only cells 0, 2 and 4 of the header row
            // get text.
            dataTable.Rows[0].Cells[0].MergeRight = 1;
            dataTable.Rows[0].Cells[2].MergeRight = 1;
            dataTable.Rows[0].Cells[4].MergeRight = 1;

            dataTable.Rows[0].Cells[0].AddParagraph("Concrete");
            dataTable.Rows[0].Cells[0].Format.Alignment = ParagraphAlignment.Center;
            dataTable.Rows[0].Cells[2].AddParagraph("Stirrups");
            dataTable.Rows[0].Cells[2].Format.Alignment = ParagraphAlignment.Center;
            dataTable.Rows[0].Cells[4].AddParagraph("Reinforcement");
            dataTable.Rows[0].Cells[4].Format.Alignment = ParagraphAlignment.Center;

            foreach (ConcretePropertiesTableRowModel section in sections)
            {
                ConcreteBeamSummerieViewModel concreteSection = section.BeamSummerie;
                Row mainRow = dataTable.AddRow();
                mainRow.Cells[0].AddParagraph(concreteSection.fckTitle);
                mainRow.Cells[1].AddParagraph(concreteSection.fck);
                // Each extra concrete text appends its own row below the main row, and the later
                // stirrup and reinforcement entries reuse those rows.
                foreach (ListViewViewModel concreteText in concreteSection.AllConcreteTexts)
                {
                    Row textRow = dataTable.AddRow();
                    textRow.Cells[0].Add(new CustomParagraph(concreteText.Title).Paragraph);
                    textRow.Cells[1].AddParagraph(concreteText.Value);
                }

                mainRow.Cells[2].Add(new CustomParagraph(concreteSection.StirrupsFykTitle).Paragraph);
                // When there is no stirrup fyk value, the stirrup title spans column 3 as well.
                if(concreteSection.fyk != null && concreteSection.fyk != "")
                    mainRow.Cells[3].AddParagraph(concreteSection.fyk);
                else
                {
                    mainRow.Cells[2].MergeRight = 1;
                }

                Row stirrupsFykValueRow;
                {

                    // The stirrups value goes into the first row after this section's main row.
                    if (mainRow.Index + 1 < dataTable.Rows.Count)
                        stirrupsFykValueRow = dataTable.Rows[mainRow.Index + 1];
                    else
                        stirrupsFykValueRow = dataTable.AddRow();
                }
                stirrupsFykValueRow.Cells[2].Add(new CustomParagraph(concreteSection.stirrups).Paragraph);

                // The reinforcement pair sits on the main row, and item i of AllRebarsTexts goes
                // on the (i + 1)th row below it. Example: with two concrete texts and three rebar
                // items, items 0 and 1 reuse the two text rows and item 2 appends a fourth row, so
                // the section spans four rows.
                mainRow.Cells[4].Add(new CustomParagraph("f_{yk}").Paragraph);
                mainRow.Cells[5].AddParagraph(concreteSection.fykReinforcement);
                for (int i = 0; i < concreteSection.AllRebarsTexts.Count(); i++)
                {
                    var item = concreteSection.AllRebarsTexts.ToArray()[i];
                    Row reinforcementRow;
                    {
                        // Reinforcement item i reuses row i + 1 after the main row when concrete
                        // texts already created it, so the two columns sit side by side rather than stacking.
                        if (mainRow.Index + i + 1 < dataTable.Rows.Count)
                            reinforcementRow = dataTable.Rows[mainRow.Index + i + 1];
                        else
                            reinforcementRow = dataTable.AddRow();
                    }
                    reinforcementRow.Cells[4].Add(new CustomParagraph(item.Title).Paragraph);
                    reinforcementRow.Cells[5].AddParagraph(item.Value);
                }
            }

            // Removes the horizontal rules inside the body. Rows between the header and the last
            // row lose their top and bottom borders, and the last row loses only its top border,
            // so lines remain under the header and at the foot of the table. With no body rows,
            // the header counts as the last row and loses its top border.
            int cols1Count = cols.Count();
            foreach (Row row in dataTable.Rows)
            {
                if (dataTable.Rows.First != row && dataTable.Rows.LastObject != row)
                {
                    for (int i = 0; i < cols1Count; i++)
                    {
                        row.Cells[i].Borders.Top.Width = 0;
                        row.Cells[i].Borders.Bottom.Width = 0;
                    }
                }
                else if (dataTable.Rows.LastObject == row)
                {
                    for (int i = 0; i < cols1Count; i++)
                    {
                        row.Cells[i].Borders.Top.Width = 0;
                    }
                }
            }

            // Clearing the inner border of each pair joins label and value into one block; labels
            // then align left and values right.
            dataTable.Columns[0].Borders.Right.Width = 0;
            dataTable.Columns[1].Borders.Left.Width = 0;
            dataTable.Columns[2].Borders.Right.Width = 0;
            dataTable.Columns[3].Borders.Left.Width = 0;
            dataTable.Columns[4].Borders.Right.Width = 0;
            dataTable.Columns[5].Borders.Left.Width = 0;
            dataTable.Columns[0].Format.Alignment = ParagraphAlignment.Left;
            dataTable.Columns[1].Format.Alignment = ParagraphAlignment.Right;
            dataTable.Columns[2].Format.Alignment = ParagraphAlignment.Left;
            dataTable.Columns[3].Format.Alignment = ParagraphAlignment.Right;
            dataTable.Columns[4].Format.Alignment = ParagraphAlignment.Left;
            dataTable.Columns[5].Format.Alignment = ParagraphAlignment.Right;

            // Unlike the steel table, the height counts one line per row regardless of wrapping.
            double tableHeight = (dataTable.Rows.Count * (_styleService.GetNormalStyleLineHeight())) + ((dataTable.Rows.Count + 1) * Constants.LineHeightPadding);

            TableData tableData = new TableData() { Table = dataTable, Heading = heading, TotalHeight = tableHeight };
            return tableData;
        }

        /// <summary>
        /// Estimates the wrapped line count. For each row it takes the largest estimate among cells
        /// whose first element is a Paragraph starting with Text, using the column width in cm, and
        /// counts at least one line. Cells whose first element is not such a Paragraph contribute
        /// nothing, so a row with none of them counts as one line.
        /// </summary>
        private int GetTableLines(Table table)
        {
            int numberOfLines = 0;
            foreach (Row row in table.Rows)
            {
                List<int> numberOfLinesPerRow = new();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    Paragraph? paragraph = row.Cells[i].Elements.First as Paragraph;
                    if (paragraph != null && paragraph.Elements.First is MigraDocCore.DocumentObjectModel.Text text)
                    {
                        numberOfLinesPerRow.Add(_styleService.GetEstimatedNumberOfLinesFromCm(row.Cells[i].Column.Width.Centimeter, text.Content, _styleService.GetNormalStyleFont));
                    }
                }
                // DefaultIfEmpty keeps Max from throwing on a row that has no measurable cell.
                numberOfLines += Math.Max(numberOfLinesPerRow.DefaultIfEmpty(0).Max(), 1);
            }
            return numberOfLines;
        }
    }
}
