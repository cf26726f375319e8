/*
 * Adds a one-row, three-column footer table to the last section of a document. The left cell holds
 * an optional logo and the middle cell the program name and version text. The right cell holds the
 * license text, an empty line and a "Page X of Y" line built from page fields. Properties are read
 * when AddToDocument runs, so they must be set before it is called.
 */
using System;
using System.Drawing;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Standard.Library.Extensions;

namespace EvmeLia.Migradoc.Standard.Library.Models
{
    public class Footer
    {
        public Bitmap PolyLogo { get; set; }
        public string LicenseTypeText { get; set; }
        public string ProgramNameVersionText { get; set; }

        public void AddToDocument(Document document)
        {
            CheckInput(document);

            Table FooterTable = new Table();

            // The three column widths add up to 17 cm.
            Column temp2 = FooterTable.AddColumn(Unit.FromCentimeter(1.65));
            temp2.Format.Alignment = ParagraphAlignment.Center;
            Column temp3 = FooterTable.AddColumn(Unit.FromCentimeter(5.75));
            temp3.Format.Alignment = ParagraphAlignment.Left;
            Column temp4 = FooterTable.AddColumn(Unit.FromCentimeter(9.6));
            temp4.Format.Alignment = ParagraphAlignment.Right;

            Row row1 = FooterTable.AddRow();
            Cell cell1 = row1.Cells[0];
            cell1.VerticalAlignment = VerticalAlignment.Center;

            if (PolyLogo != null)
            {
                var polyLogoMigradoc = PolyLogo.ConvertToMigraDoc();

                cell1.Add(polyLogoMigradoc);
                // The width is set on the same image object after it is added to the cell, and
                // fixes the logo at 1.2 cm inside the 1.65 cm column.
                polyLogoMigradoc.Width = "1.2cm";
            }

            cell1 = row1.Cells[1];
            cell1.VerticalAlignment = VerticalAlignment.Center;
            cell1.AddParagraph(this.ProgramNameVersionText);

            cell1 = row1.Cells[2];
            cell1.VerticalAlignment = VerticalAlignment.Center;
            cell1.AddParagraph(this.LicenseTypeText);
            cell1.AddParagraph("");

            Paragraph paragraph1 = cell1.AddParagraph();
            paragraph1.AddText("Page ");
            // The page and page-count fields are filled in at render time, so each page shows its
            // own number and the total.
            paragraph1.AddPageField();
            paragraph1.AddText(" of ");
            paragraph1.AddNumPagesField();

            // Calling this again adds a second table to the same primary footer.
            document.LastSection.Footers.Primary.Add(FooterTable);
        }

        private void CheckInput(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            if (document.LastSection == null)
            {
                throw new ArgumentNullException(nameof(document.LastSection));
            }
        }
    }
}
