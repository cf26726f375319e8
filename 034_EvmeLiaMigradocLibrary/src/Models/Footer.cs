/*
 * Builds a one-row, three-column table and adds it to the primary footer of the document's last
 * section. The columns hold an optional logo, the program name/version text on the left, and the
 * license text followed by "Page X of Y" on the right. The column widths add up to 17 cm.
 */
using System;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Library.Extensions;

namespace EvmeLia.Migradoc.Library.Models
{
    public class Footer
    {
        public System.Drawing.Bitmap? ValnenexLogo { get; set; }
        public string LicenseTypeText { get; set; }
        public string ProgramNameVersionText { get; set; }

        /// <summary>
        /// Each call adds another table to the same footer. Only the last section's primary footer
        /// is changed.
        /// </summary>
        public void AddToDocument(Document document)
        {
            CheckInput(document);

            //declarations
            Table table = new Table();
            Paragraph paragraph;
          
            var column1 = table.AddColumn(Unit.FromCentimeter(1.65));
            column1.Format.Alignment = ParagraphAlignment.Center;
            var column2 = table.AddColumn(Unit.FromCentimeter(5.75));
            column2.Format.Alignment = ParagraphAlignment.Left;
            var column3 = table.AddColumn(Unit.FromCentimeter(9.6));
            column3.Format.Alignment = ParagraphAlignment.Right;
            Row row1 = table.AddRow();

            var cell = row1.Cells[0];
            cell.VerticalAlignment = VerticalAlignment.Center;
            if (ValnenexLogo != null)
            {
                // The logo is re-encoded on every call and shown 1.2 cm wide inside the 1.65 cm
                // column.
                var convertedImage = ValnenexLogo.ConvertToMigraDoc();
                cell.Add(convertedImage);
                convertedImage.Width = "1.2cm";
            }

            cell = row1.Cells[1];
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.AddParagraph(ProgramNameVersionText);

            cell = row1.Cells[2];
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.AddParagraph(LicenseTypeText);
            // The empty paragraph leaves a blank line between the license text and the page
            // counter.
            cell.AddParagraph("");
            paragraph = cell.AddParagraph();
            paragraph.AddText("Page ");
            // The page and page-count fields are filled in at render time, for example "Page 2 of
            // 5".
            paragraph.AddPageField();
            paragraph.AddText(" of ");
            paragraph.AddNumPagesField();

            document.LastSection.Footers.Primary.Add(table);

        }

        private void CheckInput(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }
            if (document.LastSection == null)
            {
                // The reported parameter name here is "LastSection", not "document".
                throw new ArgumentNullException(nameof(document.LastSection));
            }
        }
    }
}
