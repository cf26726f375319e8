/*
 * Lays out one page of a two-column table. Text rows go into the left column until their summed
 * heights reach the page's usable height. Image rows are stacked in a text frame in the right
 * column under the same limit. getTable returns the built table together with the rows and image
 * rows that did not fit, so a caller can pass those leftovers back in for the next page with
 * firstPage false. estNumberOfLines turns the printable page width into a line-count estimate
 * through the style service.
 */
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Service;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using Unit = MigraDocCore.DocumentObjectModel.Unit;

namespace DaldaVo.Documentation.Library.Documentation.Helpers
{
    internal partial class BigTableHelpers
    {
        /// <summary>
        /// Shared style service instance, used here for title line heights and line-count
        /// estimates.
        /// </summary>
        private readonly StyleService _styleService = StyleService.GetInstance();


        /// <summary>
        ///     Get table, receive rows that eventually did not fit and return images that still need to be on next page
        /// </summary>
        /// <returns></returns>
        private (Table, List<Row>, List<ImageDataRow>) getTable(Document document,
            DocumentationInput input, /*used to call needed methods*/
            List<Row> rows,
            List<ImageDataRow> imagesDataRows,
            bool firstPage,
            double leftColumnWidth,
            double rightColumnWidth)

        {
            var table = new Table();

            //left column
            table.AddColumn(leftColumnWidth + "cm");
            //right column, for the image
            table.AddColumn(rightColumnWidth + "cm");
            table.Borders.Width = 0;

            var maxPageHeight = getMaxPageHeight(document, input, firstPage);

            var calculatedHeight = 0.0;

            var rowsThatDidNotFit = new List<Row>();
            foreach (var row in rows)
            {
                // The running total includes rows that were rejected, so once one row overflows
                // the limit, later rows are measured against a total that already exceeds it.
                calculatedHeight += row.Height;

                if (calculatedHeight <= maxPageHeight)
                {
                    table.Rows.Add(row);
                }
                else
                {
                    rowsThatDidNotFit.Add(row);
                }
            }

            // This zero-height row has an exact height rule, so the table has at least one row to
            // hold the image frame even when no text row fitted.
            var emptyRowTable = table.AddRow(); //empty row just for the image afterwards
            emptyRowTable.Height = 0;
            emptyRowTable.HeightRule = RowHeightRule.Exactly;

            //calculate the height of the images
            calculatedHeight = 0;
            var imageRowsThatDidNotFit = new List<ImageDataRow>();

            // The frame sits in the right cell of the first row. The merge spans that cell down to
            // the last row, including the empty one, so the images occupy the whole right column.
            var cell = table.Rows[0].Cells[1].AddTextFrame();
            table.Rows[0].Cells[1].MergeDown = table.Rows.Count - 1; //merge whole right size

            foreach (var imageDataRow in imagesDataRows)
            {
                // Each image row costs its tallest image, plus one normal-style line when it has a
                // title.
                var imageMaxHeight = imageDataRow.ImageDatas.Max(item2 => item2.GetHeight());
                var rowTitlesHeight = 0d;
                if (imageDataRow.RowTitle != "")
                    rowTitlesHeight = _styleService.GetNormalStyleLineHeight();

                // The inner table gets as many columns as the image row with the most images, each
                // an equal share of the right width. For example, 8cm and at most 4 images gives
                // four 2cm columns. Row 0 holds the title and row 1 the images.
                var internalTable = new Table();
                //add the columns for the table of image titles
                if (imagesDataRows.Any(item => item.ImageDatas.Any()))
                    foreach (var imageData in imagesDataRows.OrderByDescending(item2 => item2.ImageDatas.Count).First()
                                 .ImageDatas)
                        internalTable.AddColumn(
                            (rightColumnWidth /
                             imagesDataRows.OrderByDescending(item2 => item2.ImageDatas.Count).First().ImageDatas.Count)
                            .ToString() + "cm");

                internalTable.AddRow();
                internalTable.AddRow();

                // Unlike the text rows, only accepted image rows add to the total, so a smaller
                // image row after a rejected one can still be placed on this page.
                if (calculatedHeight + imageMaxHeight + rowTitlesHeight <= maxPageHeight)
                {
                    calculatedHeight += imageMaxHeight + rowTitlesHeight;

                    //text row to have title of plot
                    if (imageDataRow.RowTitle != "")
                    {
                        // The title cell is merged across every column so that it centres over the
                        // whole image row.
                        internalTable.Rows[0].Cells[0].MergeRight = internalTable.Columns.Count - 1;
                        internalTable.Rows[0].Cells[0].AddParagraph().AddFormattedText(TextFormat.Bold)
                            .AddText(imageDataRow.RowTitle);
                        internalTable.Rows[0].Cells[0].Format.Alignment = ParagraphAlignment.Center;
                    }

                    //add image and format
                    foreach (var imageData in imageDataRow.ImageDatas)
                    {
                        var migradocImage = imageData.GetMigradocImage();
                        // Each image goes in the column that matches its position within its row.
                        internalTable.Rows[1].Cells[imageDataRow.ImageDatas.IndexOf(imageData)]
                            .Add(migradocImage);
                        migradocImage.Width = imageData.Width;
                    }

                    cell.Add(internalTable);
                }
                else
                {
                    imageRowsThatDidNotFit.Add(imageDataRow);
                }
            }

            // The frame is 0.1cm narrower than its column, and its height is the summed height of
            // the placed image rows and their titles.
            cell.Width = (rightColumnWidth - 0.1) + "cm";
            cell.Height = calculatedHeight;
            cell.MarginLeft = "0.1cm";
            cell.MarginRight = "0.1cm";

            return (table, rowsThatDidNotFit, imageRowsThatDidNotFit);
        }

        /// <summary>
        /// Subtracts the left and right margins from the default page width, all in points (for
        /// example 600 − 50 − 50 = 500), and lets the style service estimate how many lines the
        /// text needs at that width.
        /// </summary>
        private int estNumberOfLines(Document document, string text, Func<double> getStyleWidthLetterFunc)
        {
            var pageWidth = document.DefaultPageSetup.PageWidth.Point;
            pageWidth -= document.DefaultPageSetup.LeftMargin.Point;
            pageWidth -= document.DefaultPageSetup.RightMargin.Point;

            return _styleService.GetEstimatedNumberOfLines(pageWidth, text, getStyleWidthLetterFunc);
        }
    }
}
