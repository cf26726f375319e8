/*
 * Draws a faint, rotated text string over every rendered page of a PDF in a staggered grid. Pages
 * are prepared first so the formatted page count is known. Each page then gets its own graphics
 * context, is rotated about its centre and is filled with the text in a checkerboard pattern.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace EvmeLia.Migradoc.Standard.Library.Extensions
{
    internal static class PdfDocumentRendererExtension
    {
        internal static void CreateWatermarks(this PdfDocumentRenderer renderer, string watermarkText = "Student license")
        {
            // Pages are prepared before the count is read, and the loop assumes PdfDocument.Pages
            // holds at least that many pages.
            renderer.PrepareRenderPages();
            int pageCount = renderer.DocumentRenderer.FormattedDocument.PageCount;

            for (int i = 0; i < pageCount; i++)
            {
                PdfPage page = renderer.PdfDocument.Pages[i];

                var font = new XFont("Verdana", 18, XFontStyle.Bold);
                XGraphics gfx = XGraphics.FromPdfPage(page);
                gfx.MeasureString(watermarkText, font);
                gfx.TranslateTransform(page.Width / 2, page.Height / 2);
                // Translating to the centre, rotating by -22.5 degrees and translating back turns
                // all later drawing about the page centre rather than the top-left corner.
                gfx.RotateTransform(-22.5);
                gfx.TranslateTransform(-page.Width / 2, -page.Height / 2);

                XStringFormat format = new XStringFormat();
                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Near;
                // An alpha of 17 out of 255 makes the blue text nearly transparent.
                XBrush brush = new XSolidBrush(XColor.FromArgb(17, 0, 0, 255));

                bool colFlag0 = false;
                for (int col = -100; col < page.Width; col += 200)
                {
                    bool rowFlag0 = false;
                    for (int row = -200; row < page.Height + 200; row += 150)
                    {
                        // Drawing only where the two flags match skips every other grid cell. The
                        // column at x = -100 draws at y = -200, 100, 400 and so on, and the column
                        // at x = 100 draws at y = -50, 250 and so on.
                        if (colFlag0 == rowFlag0)
                        {
                            gfx.DrawString(watermarkText, font, brush, new XPoint(col, row), format);
                        }
                        rowFlag0 = !rowFlag0;
                    }
                    colFlag0 = !colFlag0;
                }
            }
        }


    }
}
