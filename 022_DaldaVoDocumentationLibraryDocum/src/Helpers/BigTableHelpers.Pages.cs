using DaldaVo.Documentation.Library.Documentation.Models;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace DaldaVo.Documentation.Library.Documentation.Helpers
{
    internal partial class BigTableHelpers
    {
        /// <summary>
        /// Lays the tables out on the left and the image rows on the right, one two-column table
        /// per page, until every table and image row is placed.
        /// </summary>
        internal List<Table> GetBigTables(List<TableData> tables,
            List<ImageDataRow> imagesDataRows,
            Document document,
            DocumentationInput input,
            bool firstPage,
            double leftColumnWidth,
            double rightColumnWidth)
        {
            var bigTables = new List<Table>();
            var rows = getRows(document, tables);
            var images = imagesDataRows.Where(item => item.ImageDatas.Any()).ToList();

            while (rows.Any() || images.Any())
            {
                var (table, rowsLeft, imagesLeft) = getTable(document, input, rows, images, firstPage, leftColumnWidth, rightColumnWidth);
                bigTables.Add(table);

                // A row or image taller than a whole page never fits; it is placed on its own page
                // rather than looping for ever.
                if (rowsLeft.Count == rows.Count && imagesLeft.Count == images.Count)
                {
                    if (rowsLeft.Any())
                    {
                        table.Rows.Add(rowsLeft[0]);
                        rowsLeft.RemoveAt(0);
                    }
                    else
                    {
                        imagesLeft.RemoveAt(0);
                    }
                }

                rows = rowsLeft;
                images = imagesLeft;
                firstPage = false;
            }

            return bigTables;
        }

        /// <summary>
        /// One row for each heading and one for each table, each with its estimated height in
        /// points. The rows have no table yet, so getTable can still place them.
        /// </summary>
        private List<Row> getRows(Document document, List<TableData> tables)
        {
            var rows = new List<Row>();
            foreach (var tableData in tables)
            {
                if (!string.IsNullOrEmpty(tableData.Heading))
                {
                    var headingRow = new Row();
                    headingRow.Cells[0].AddParagraph(tableData.Heading).Style = StyleNames.Heading3;
                    headingRow.Height = Math.Max(estNumberOfLines(document, tableData.Heading, _styleService.GetHeading3StyleLetterWidth), 1)
                        * _styleService.GetHeading3StyleLineHeight();
                    headingRow.KeepWith = 1;
                    rows.Add(headingRow);
                }

                var row = new Row();
                row.Cells[0].Elements.Add(tableData.Table);
                row.Height = tableData.TotalHeight;
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// The page height inside the margins; the first page also holds the title and the
        /// description.
        /// </summary>
        private double getMaxPageHeight(Document document, DocumentationInput input, bool firstPage)
        {
            var pageSetup = document.LastSection.PageSetup;
            var defaultPageSetup = document.DefaultPageSetup;

            double pageHeight = (pageSetup.PageHeight.IsEmpty ? defaultPageSetup.PageHeight : pageSetup.PageHeight).Point;
            pageHeight -= (pageSetup.TopMargin.IsEmpty ? defaultPageSetup.TopMargin : pageSetup.TopMargin).Point;
            pageHeight -= (pageSetup.BottomMargin.IsEmpty ? defaultPageSetup.BottomMargin : pageSetup.BottomMargin).Point;

            if (firstPage)
            {
                if (!string.IsNullOrWhiteSpace(input.Header.DocumentTitle))
                    pageHeight -= _styleService.GetHeading1StyleLineHeight()
                        * Math.Max(estNumberOfLines(document, input.Header.DocumentTitle, _styleService.GetHeading1StyleLetterWidth), 1);
                if (!string.IsNullOrWhiteSpace(input.Header.Description))
                    pageHeight -= _styleService.GetNormalStyleLineHeight()
                        * Math.Max(estNumberOfLines(document, input.Header.Description, _styleService.GetNormalStyleLetterWidth), 1);
            }

            return pageHeight;
        }
    }
}
