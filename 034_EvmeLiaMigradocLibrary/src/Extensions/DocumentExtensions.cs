/*
 * Renders a MigraDoc document to a PDF file on disk and returns a PdfFile that wraps the saved
 * path. It can also stamp a faint, rotated, tiled watermark on every page. CreatePdf first makes
 * sure the name ends in ".pdf" and that the folder exists. It then renders the document, and only
 * after that adds the watermark, because the watermark is drawn onto the PdfSharp pages that
 * rendering produced. It saves last.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using EvmeLia.Migradoc.Library.Models;
using System.Text;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace EvmeLia.Migradoc.Library.Extensions
{
    public static class DocumentExtensions
    {
        public static PdfFile CreatePdf(this Document document, string fileName, string watermarkText = "")
        {
            // The extension check is case-sensitive, so "report.PDF" becomes "report.PDF.pdf".
            var path = AddPdfExtension(fileName);

            // The folder is created before saving, so a path into a folder that does not exist yet
            // can still be written.
            CreateFolderForFile(path);

            // Registers the code-page encodings that .NET Core does not provide by default, so the
            // rendering libraries can use them.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // The true argument makes the renderer write text with Unicode encoding.
            PdfDocumentRenderer renderer = new(true);
            renderer.Document = document;

            // Rendering must come before the watermark, since the PdfDocument pages only exist
            // after this call.
            renderer.RenderDocument();

            // Null, empty or whitespace-only text skips the watermark entirely.
            if(!string.IsNullOrWhiteSpace(watermarkText))
            {
                renderer.CreateWatermarks(watermarkText);
            }

            //let pdfsharp save document
            renderer.PdfDocument.Save(path);

            return new PdfFile(path);
        }
      
        /// <summary>
        /// A bare file name has no directory part, so nothing is created and the file is saved
        /// relative to the current directory.
        /// </summary>
        private static void CreateFolderForFile(string fileName)
        {
            var directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
        }

        private static string AddPdfExtension(string fileName)
        {
            var extension = Path.GetExtension(fileName);
            if (extension == ".pdf")
            {
                return fileName;
            }

            return (fileName + ".pdf");
        }
    }

    internal static class PdfDocumentRendererExtension
    {
        internal static void CreateWatermarks(this PdfDocumentRenderer renderer, string watermarkText = "Student license")
        {
            // The page count comes from the formatted document and is then used to index
            // renderer.PdfDocument.Pages.
            renderer.PrepareRenderPages();
            var totalPages = renderer.DocumentRenderer.FormattedDocument.PageCount;

            for (int i = 0; i < totalPages; i++)
            {
                var page = renderer.PdfDocument.Pages[i];

                XFont font = new("Verdana", 18, XFontStyle.Bold);
                XGraphics gfx = XGraphics.FromPdfPage(page);

                var textSize = gfx.MeasureString(watermarkText, font);
                // The three transforms rotate the drawing by -22.5 degrees around the page centre,
                // so the tiled text runs diagonally.
                gfx.TranslateTransform(page.Width / 2, page.Height / 2); // move 0,0 to center
                gfx.RotateTransform(-22.5);
                gfx.TranslateTransform(-page.Width / 2, -page.Height / 2); // move 0,0 to top left corner

                XStringFormat format = new();

                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Near;
                // An alpha of 17 out of 255 makes the blue text very faint.
                XBrush brush = new XSolidBrush(XColor.FromArgb(17, 0, 0, 255));

                var offsetWhole = false;
                // textTop is passed as the X coordinate and steps by 200 across the page width.
                // textLeft is the Y coordinate and steps by 150 from -200 to the height plus 200.
                // The two alternating flags draw every other cell in a checkerboard: column 0
                // draws at y = -200, 100, 400, and column 1 at y = -50, 250.
                for (double textTop = -100; textTop < page.Width; textTop += 200)
                {
                    var offsetInner = false;
                    for (double textLeft = -200; textLeft < page.Height + 200; textLeft += 150)
                    {
                        if (offsetWhole == offsetInner)
                        {
                            gfx.DrawString(watermarkText, font, brush, new XPoint(textTop, textLeft), format);
                        }
                        offsetInner = !offsetInner;
                    }
                    offsetWhole = !offsetWhole;
                }
            }
        }
    }
}
