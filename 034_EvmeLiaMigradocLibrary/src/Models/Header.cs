/*
 * Builds a one-row header table and adds it to the primary header of the document's last section.
 * There is an optional image column, then left, centre and right text columns, each holding three
 * paragraphs for top, middle and bottom. Each text goes through ReplaceShortCodes. That method
 * swaps [title], [name] and [initials] for DocumentTitle, UserName and the user's initials. It
 * turns [page], [pages] and [date] into MigraDoc fields.
 */
using System;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Library.Extensions;

namespace EvmeLia.Migradoc.Library.Models
{
    public class Header
    {
        public string DocumentTitle { get; set; }
        public System.Drawing.Bitmap? HeaderImage { get; set; }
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

            Table headertable = new Table();
            Column column;

            //Adjust column width to make the image fit with smaller width
            var imageheight = 1.3;
            // The image is sized for a height of 1.3 cm and a width of at most 3 cm.
            var columnWidth = 3.0;
            var adjustedColumnWidth = columnWidth;
            if(HeaderImage != null)
            {
                // An image narrower than the 3 : 1.3 ratio gets a smaller width that keeps its
                // height at 1.3 cm. For example, a 200×100 image gets 200 × 1.3 / 100 = 2.6 cm. A
                // 600×100 image keeps 3 cm.
                if((double)HeaderImage.Width / HeaderImage.Height < (columnWidth) / imageheight)
                {
                    adjustedColumnWidth = HeaderImage.Width * imageheight / HeaderImage.Height;
                }


                // The image column adds 0.4 cm of padding, and the left text column gets whatever
                // remains of 5.66 cm. With 2.6 cm that is 3.0 cm and 2.66 cm, so the two together
                // stay 5.66 cm.
                column = headertable.AddColumn(Unit.FromCentimeter(adjustedColumnWidth + 0.4));
                column.Format.Alignment = ParagraphAlignment.Center;
                column = headertable.AddColumn(Unit.FromCentimeter(5.66 - adjustedColumnWidth - 0.4));

            }
            else
            {
                column = headertable.AddColumn(Unit.FromCentimeter(5.67));
            }
            // This applies to the column added last, which is the left text column in both
            // branches.
            column.Format.Alignment = ParagraphAlignment.Left;
           
            column = headertable.AddColumn(Unit.FromCentimeter(5.66));
            column.Format.Alignment = ParagraphAlignment.Center;
            column = headertable.AddColumn(Unit.FromCentimeter(5.67));
            column.Format.Alignment = ParagraphAlignment.Right;
          
            Row row1 = headertable.AddRow();

            Cell cell = row1.Cells[0];
            // When an image column exists, addcells moves every text cell one column to the right.
            int addcells = 0;
            if (HeaderImage != null)
            {
                var image = cell.AddImage(HeaderImage.ConvertToMigraDoc().Source);
                image.Width = Unit.FromCentimeter(adjustedColumnWidth);

                addcells = 1;

            }

            cell = row1.Cells[0 + addcells];
            // A blank value still adds an empty paragraph, so the top, middle and bottom lines
            // keep their positions.
            cell.Add(ReplaceShortCodes(HeaderTopLeft));
            cell.Add(ReplaceShortCodes(HeaderMiddleLeft));
            cell.Add(ReplaceShortCodes(HeaderBottomLeft));

            cell = row1.Cells[1 + addcells];
            cell.Add(ReplaceShortCodes(HeaderTopCenter));
            cell.Add(ReplaceShortCodes(HeaderMiddleCenter));
            cell.Add(ReplaceShortCodes(HeaderBottomCenter));

            cell = row1.Cells[2 + addcells];
            cell.Add(ReplaceShortCodes(HeaderTopRight));
            cell.Add(ReplaceShortCodes(HeaderMiddleRight));
            cell.Add(ReplaceShortCodes(HeaderBottomRight));

            header.Add(headertable);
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

        //Replace short codes and add texts to a paragraph
        private Paragraph ReplaceShortCodes(string text)
        {

            // Null, empty or whitespace-only text returns an empty paragraph without any
            // substitution.
            Paragraph paragraph = new Paragraph();
            if (string.IsNullOrWhiteSpace(text))
            {
                return paragraph;
            }

            var username = UserName;
            var userInitials = GetUserInitials(username);

            var shortCodesDelete = new string[] { "[title]", "[name]", "[initials]"};
            // string.Replace treats a null replacement as empty, so a null DocumentTitle or
            // UserName just removes its code.
            var shortCodesReplace = new string[] {DocumentTitle, username, userInitials };
            
            for(int i = 0; i<shortCodesDelete.Length; i++)
            {
                text = text.Replace(shortCodesDelete[i], shortCodesReplace[i]);
            }

            // The text is split on [page], then each part on [pages], then each of those on
            // [date]. A field goes between neighbouring pieces. "[pages]" does not contain
            // "[page]", so the first split leaves it intact. Example: "Page [page] of [pages]"
            // gives the text "Page ", a page field, the text " of " and a page-count field.
            var divideByPages = text.Split(new string[] { "[page]" }, StringSplitOptions.None);
            for (int i = 0; i < divideByPages.Length; i++)
            {
                var divideByTotalPages = divideByPages[i].Split(new string[] { "[pages]" }, StringSplitOptions.None);
                for (int j = 0; j < divideByTotalPages.Length; j++)
                {
                    var divideByDate = divideByTotalPages[j].Split(new string[] { "[date]" }, StringSplitOptions.None);
                    for (int k = 0; k < divideByDate.Length; k++)
                    {
                        paragraph.AddText(divideByDate[k]);

                        if (k < divideByDate.Length - 1)
                        {
                            // The date field uses the custom format "dd/MM-yyyy".
                            paragraph.AddDateField("dd/MM-yyyy");
                        }
                    }
                    if (j < divideByTotalPages.Length - 1)
                    {
                        paragraph.AddNumPagesField();
                    }
                }
                if (i < divideByPages.Length - 1)
                {
                    paragraph.AddPageField();
                }
            }

            return paragraph;
        }

        //Returns users initials based on username
        private string GetUserInitials(string userName)
        {
            // Takes the upper-cased first letter of each space-separated word and skips words that
            // start with a non-letter. For example, "anna van berg" becomes "AVB" and "3D Studio"
            // becomes "S". A blank name gives "".
            string userInitials = "";
            if(!string.IsNullOrWhiteSpace(userName))
            {
                userInitials = string.Concat(userName
                    .Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(x => x.Length >= 1 && char.IsLetter(x[0]))
                    .Select(x => char.ToUpper(x[0])));
            }

            return userInitials;
        }
    }
}
