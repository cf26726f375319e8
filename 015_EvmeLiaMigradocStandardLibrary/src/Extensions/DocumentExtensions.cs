/*
 * Renders a MigraDocCore document to PDF, optionally stamps a watermark on every page, and returns
 * the result either as a byte array or as a file on disk wrapped in a PdfFile. Both public methods
 * go through RenderDocument, so encoding registration, layout and watermarking happen the same way
 * for each output.
 */
using System.IO;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using EvmeLia.Migradoc.Standard.Library.Models;
using System.Text;

namespace EvmeLia.Migradoc.Standard.Library.Extensions;

public static class DocumentExtensions
{
    public static byte[] GetPDFAsBytes(this Document document, string watermarkText = "")
    {
        byte[] pdfAsBytes;
        PdfDocumentRenderer renderer = RenderDocument(document, watermarkText);

        using (MemoryStream memoryStream = new MemoryStream())
        {
            renderer.PdfDocument.Save(memoryStream);
            pdfAsBytes = memoryStream.ToArray();
        }

        return pdfAsBytes;
    }

    public static PdfFile CreatePdf(this Document document, string fileName, string watermarkText = "")
    {
        fileName = AddPdfExtension(fileName);
        // A bare file name has an empty directory, so no folder is created for it.
        CreateFolderForFile(fileName);

        var renderer = RenderDocument(document, watermarkText);

        renderer.PdfDocument.Save(fileName);

        return new PdfFile(fileName);
    }

    private static PdfDocumentRenderer RenderDocument(Document document, string watermarkText)
    {
        // Code-page encodings are registered with the runtime before rendering, and this repeats
        // on every render call.
        Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

        var renderer = new PdfDocumentRenderer(true)
        {
            Document = document
        };

        renderer.RenderDocument();

        // A null, empty or whitespace-only watermark skips watermarking. The watermark is drawn
        // only after RenderDocument has laid out the pages.
        if (!string.IsNullOrWhiteSpace(watermarkText))
            renderer.CreateWatermarks(watermarkText);

        return renderer;
    }

    private static void CreateFolderForFile(string fileName)
    {
        string directoryName = Path.GetDirectoryName(fileName);
        if (!string.IsNullOrEmpty(directoryName))
            Directory.CreateDirectory(directoryName);
    }

    private static string AddPdfExtension(string fileName)
    {
        // The comparison is exact and case-sensitive, so "report" becomes "report.pdf" and
        // "report.PDF" becomes "report.PDF.pdf".
        if (Path.GetExtension(fileName) == ".pdf")
            return fileName;

        return fileName + ".pdf";
    }
}
