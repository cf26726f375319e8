/*
 * Builds a header table for a document's last section: an optional image column followed by left,
 * centre and right text columns, each cell holding three paragraphs. Each text passes through
 * ReplaceShortCodes, which substitutes title, user name and initials and turns [page], [pages] and
 * [date] into fields filled in at render time. With an image, the image column width comes from
 * the image's aspect ratio, and the first text column shrinks by the same amount, so the total
 * stays about 17 cm. Properties must be set before AddToDocument is called.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Standard.Library.Extensions;

namespace EvmeLia.Migradoc.Standard.Library.Models
{
    public class Header
    {
        public string DocumentTitle { get; set; }
        public Bitmap HeaderImage { get; set; }

        public string HeaderTopLeft { get; set; }
        public string HeaderMiddleLeft { get; set; }
        public string HeaderBottomLeft { get; set; }

        public string HeaderTopCenter { get; set; }
        public string HeaderMiddleCenter { get; set; }
        public string HeaderBottomCenter { get; set; }

        public string HeaderTopRight { get; set; }
        public string HeaderMiddleRight { get; set; }
        public string HeaderBottomRight { get; set; }

        public string UserName { get; set; }

        public void AddToDocument(Document document)
        {
            CheckInput(document);

            HeaderFooter header = document.LastSection.Headers.Primary;

            Table headerTable = new Table();

            // imageMargin acts as the image height in cm: the width is the aspect ratio times 1.3,
            // capped at 3.0 cm.
            double imageMargin = 1.3;
            double defaultWidthImageColumn = 3.0;
            double widthImageColumn = defaultWidthImageColumn;

            if (HeaderImage != null)
            {
                // A 200×100 bitmap has ratio 2, below 3.0 / 1.3 ≈ 2.31, so it gets 2.6 cm. A
                // 400×100 bitmap has ratio 4 and keeps 3.0 cm.
                if ((double)HeaderImage.Width / (double)HeaderImage.Height < defaultWidthImageColumn / imageMargin)
                    widthImageColumn = (double)HeaderImage.Width * imageMargin / (double)HeaderImage.Height;

                Column column = headerTable.AddColumn(Unit.FromCentimeter(widthImageColumn + 0.4));
                column.Format.Alignment = ParagraphAlignment.Center;
                // The left text column takes what remains of 5.66 cm after the image and its 0.4
                // cm padding; a 2.6 cm image gives columns of 3.0 cm and 2.66 cm.
                column = headerTable.AddColumn(Unit.FromCentimeter(5.66 - widthImageColumn - 0.4));
            }
            else
            {
                Column column = headerTable.AddColumn(Unit.FromCentimeter(5.67));
            }

            // The last column added so far is the left text column in both branches, so it is
            // left-aligned whether or not an image column comes before it.
            Column temp3 = headerTable.Columns[headerTable.Columns.Count - 1];
            temp3.Format.Alignment = ParagraphAlignment.Left;
            Column temp2 = headerTable.AddColumn(Unit.FromCentimeter(5.66));
            temp2.Format.Alignment = ParagraphAlignment.Center;
            Column temp = headerTable.AddColumn(Unit.FromCentimeter(5.67));
            temp.Format.Alignment = ParagraphAlignment.Right;

            Row row1 = headerTable.AddRow();
            Cell cell1 = row1.Cells[0];
            int adjustImageColumn = 0;

            if (HeaderImage != null)
            {
                var headerImageMigradoc = HeaderImage.ConvertToMigraDoc();

                cell1.Add(headerImageMigradoc);
                // InvariantCulture keeps "." as the decimal separator, so 2.6 becomes "2.6cm"
                // whatever the current culture is.
                headerImageMigradoc.Width = widthImageColumn.ToString(CultureInfo.InvariantCulture) + "cm";

                adjustImageColumn = 1;
            }

            // When the image occupies cell 0, adjustImageColumn shifts the three text cells right
            // by one.
            cell1 = row1.Cells[adjustImageColumn];
            // Empty slots still add a paragraph, because ReplaceShortCodes returns an empty one,
            // so each cell always holds three paragraphs.
            cell1.Add(this.ReplaceShortCodes(this.HeaderTopLeft));
            cell1.Add(this.ReplaceShortCodes(this.HeaderMiddleLeft));
            cell1.Add(this.ReplaceShortCodes(this.HeaderBottomLeft));

            cell1 = row1.Cells[1 + adjustImageColumn];
            cell1.Add(this.ReplaceShortCodes(this.HeaderTopCenter));
            cell1.Add(this.ReplaceShortCodes(this.HeaderMiddleCenter));
            cell1.Add(this.ReplaceShortCodes(this.HeaderBottomCenter));

            cell1 = row1.Cells[2 + adjustImageColumn];
            cell1.Add(this.ReplaceShortCodes(this.HeaderTopRight));
            cell1.Add(this.ReplaceShortCodes(this.HeaderMiddleRight));
            cell1.Add(this.ReplaceShortCodes(this.HeaderBottomRight));

            header.Add(headerTable);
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

        private Paragraph ReplaceShortCodes(string text)
        {
            //shortcodes: [title], [name], [initials]; [page], [pages], [date]

            var paragraph = new Paragraph();

            if (string.IsNullOrWhiteSpace(text))
                return paragraph;

            string usernameAdjusted = this.UserName;
            string initialsAdjusted = GetUserInitials(usernameAdjusted);

            string[] shortcodes = new string[]
            {
                "[title]",
                "[name]",
                "[initials]"
            };
            string[] shortcodeSubs = new string[]
            {
                this.DocumentTitle,
                usernameAdjusted,
                initialsAdjusted
            };
            // Text codes are replaced before the field split, so a title or name that contains
            // "[page]" or "[date]" becomes a field too. A null title or name removes the code.
            for (int i = 0; i < shortcodes.Length; i++)
            {
                text = text.Replace(shortcodes[i], shortcodeSubs[i]);
            }

            var delimiters = new string[] { "[page]" };
            // "[page]" does not occur inside "[pages]", so this split leaves "[pages]" for the
            // next level. For "Page [page] of [pages]", the first piece adds "Page " and then a
            // page field. The second piece adds " of ", then a page-count field, then an empty
            // text.
            var stringSplitBetweenPageElements = text.Split(delimiters, StringSplitOptions.None);

            for (int i = 0; i < stringSplitBetweenPageElements.Length; i++)
            {
                var pagesSplitFromString = stringSplitBetweenPageElements[i].Split(new string[] { "[pages]" }, StringSplitOptions.None);

                for (int j = 0; j < pagesSplitFromString.Length; j++)
                {
                    var dateSplitFromString = pagesSplitFromString[j].Split(new string[] { "[date]" }, StringSplitOptions.None);

                    for (int k = 0; k < dateSplitFromString.Length; k++)
                    {
                        paragraph.AddText(dateSplitFromString[k]);
                        if (k < dateSplitFromString.Length - 1)
                            paragraph.AddDateField("dd/MM-yyyy");
                    }
                    if (j < pagesSplitFromString.Length - 1)
                        paragraph.AddNumPagesField();

                }
                if (i < stringSplitBetweenPageElements.Length - 1)
                    paragraph.AddPageField();
            }

            return paragraph;
        }

        private string GetUserInitials(string userName)
        {
            string initialsAdjusted = "";

            // "alpha  beta 42" gives "AB": repeated spaces yield no empty words and "42" is
            // skipped. A null or blank name gives an empty string.
            if (!string.IsNullOrWhiteSpace(userName))
                initialsAdjusted = string.Concat(userName.
                    Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).
                    Where(x => x.Length >= 1 && Char.IsLetter(x[0])). // skip words which don't begin with a letter.
                    Select(x => Char.ToUpper(x[0])));                  // select first Char and cap it

            return initialsAdjusted;
        }
    }
}
