/*
 * Turns the included files of a print job into PDFs by driving each external program, and
 * optionally merges them into one document with a table of contents and bookmarks. When merging,
 * output goes to a temporary folder that is deleted afterwards; otherwise it goes to the source
 * folder. ConvertPdfs walks the files, opens one connection per program kind when it is first
 * needed, closes them all at the end, and returns a map from PDF path to display name. MergePdfs
 * takes page order, contents entries and bookmarks from the order of that map.
 */
using PolyBeam.Connector;
using DaldaVo.Connector;
using PolyFrame.Connector;
using PolyPDF.Library.Enums;
using PolyPDF.Library.Models;
using CyveVik.Tool.Wall.Connector;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;

namespace PolyPDF.Library.Services
{
    public class PolyPdfService
    {
        public PolyPdfService()
        {
            // Makes code-page encodings available, which .NET Core does not include by default.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Per-file conversion failures are recorded in the returned model, but exceptions from the
        /// merge step are not caught here.
        /// </summary>
        public PdfOutputModel Execute(PrintModel printModel)
        {
            var output = new PdfOutputModel();

            if (printModel.MergePdfs)
            {
                // Stays null until the folder exists, so the finally block deletes only a folder
                // that was actually created.
                string? tempFolder = null;
                try
                {
                    tempFolder = CreateTempFolder();
                    // Converted PDFs land in the temporary folder, while PDF inputs are read in
                    // place from the source folder.
                    var pdfPaths = ConvertPdfs(printModel, printModel.FolderName, tempFolder, output);
                    // When nothing converted, no merged file is written and ActualMergedPdfPath
                    // stays null.
                    if (pdfPaths.Any())
                        MergePdfs(printModel, pdfPaths, output);
                }
                finally
                {
                    if (tempFolder != null)
                    {
                        DeleteTempFolder(tempFolder);
                    }
                }
            }
            else
            {
                // Without merging, each PDF is written beside its source file, and the returned
                // map is not needed.
                ConvertPdfs(printModel, printModel.FolderName, printModel.FolderName, output);
            }

            return output;
        }

        /// <summary>
        /// Files missing from disk and failed conversions go to FailedFiles and are left out of the
        /// map; files of Unknown kind are skipped with no record at all.
        /// </summary>
        private Dictionary<string, string> ConvertPdfs(PrintModel printModel, string inputFolder, string outputFolder, PdfOutputModel output)
        {
            var pdfPaths = new Dictionary<string, string>();
            var polyPdfSettings = SettingService.Load();

            // The connections take the program's folder rather than the executable; a null from
            // GetDirectoryName becomes an empty string.
            var polyBeamInstallPath = Path.GetDirectoryName(polyPdfSettings.PolyBeamPath) ?? string.Empty;
            var daldaVoInstallPath = Path.GetDirectoryName(polyPdfSettings.DaldaVoPath) ?? string.Empty;
            var polyFrameInstallPath = Path.GetDirectoryName(polyPdfSettings.PolyFramePath) ?? string.Empty;
            var cyveVikSWInstallPath = Path.GetDirectoryName(polyPdfSettings.CyveVikSWPath) ?? string.Empty;

            // Each connection is created by ??= at the first file of its kind, so a program is
            // opened at most once per call and only if it is needed.
            PolyBeamConnection? polyBeam = null;
            DaldaVoConnection? daldaVo = null;
            PolyFrameConnection? polyFrame = null;
            CyveVikWallConnection? cyveVikSW = null;

            try
            {
                foreach (var file in printModel.IncludedFiles)
                {
                    string newFilePath = Path.Combine(inputFolder, file.FileName);
                    if (!File.Exists(newFilePath))
                    {
                        output.FailedFiles.Add(file.DisplayName + " (file no longer exists)");
                        continue;
                    }

                    // When merging, a file whose PDF name is already taken by an earlier one is
                    // written to its own subfolder, so neither PDF overwrites the other.
                    var fileOutputFolder = outputFolder;
                    // Example: a.pb2 and then a.pco both map to a.pdf; the second one finds that
                    // path already in the map and goes to subfolder "1". PDF inputs are exempt
                    // because they are never written.
                    if (printModel.MergePdfs && file.FileType != FileType.PdfFile && pdfPaths.ContainsKey(GetPdfFilePath(file.FileName, outputFolder)))
                    {
                        fileOutputFolder = Path.Combine(outputFolder, $"{pdfPaths.Count}");
                        Directory.CreateDirectory(fileOutputFolder);
                    }

                    // Each arm returns the produced PDF path, or null on failure. CyveVik files
                    // start the executable once per file instead of using a connection.
                    var convertedFile = file.FileType switch
                    {
                        FileType.PolyBeamFile => ConvertPB2File(file.FileName, inputFolder, fileOutputFolder, polyBeam ??= new PolyBeamConnection(polyBeamInstallPath), output),
                        FileType.DaldaVoFile => ConvertPCOFile(file.FileName, inputFolder, fileOutputFolder, daldaVo ??= new DaldaVoConnection(daldaVoInstallPath), output),
                        FileType.PolyFrameFile => ConvertPFRFile(file.FileName, inputFolder, fileOutputFolder, polyFrame ??= new PolyFrameConnection(polyFrameInstallPath), output),
                        FileType.CyveVikFile => ConvertPSTRFile(file.FileName, inputFolder, fileOutputFolder, polyPdfSettings.CyveVikPath, output),
                        FileType.CyveVikSWFile => ConvertPSTRSWFile(file.FileName, inputFolder, fileOutputFolder, cyveVikSW ??= new CyveVikWallConnection(cyveVikSWInstallPath), output),
                        FileType.PdfFile => ConvertPDFFile(file.FileName, inputFolder, output),
                        _ => null,
                    };

                    if (convertedFile != null)
                    {
                        // Without merging, inputs of the same name share the PDF beside them, so
                        // the later one replaces the earlier entry.
                        pdfPaths[convertedFile] = file.DisplayName;
                    }
                }
            }
            finally
            {
                // Runs even when an exception leaves the loop, so opened programs are closed;
                // connections that were never created are skipped.
                polyBeam?.CloseApplication();
                daldaVo?.CloseApplication();
                polyFrame?.CloseApplication();
                cyveVikSW?.CloseApplication();
            }

            return pdfPaths;
        }

        /// <summary>
        /// Contents entries are computed first from the source files, then pages are copied in map
        /// order, contents pages are inserted at the front, and bookmarks are added last. Each
        /// source PDF is opened twice.
        /// </summary>
        private void MergePdfs(PrintModel printModel, Dictionary<string, string> pdfPaths, PdfOutputModel output)
        {
            using var mergedDocument = new PdfDocument();
            // The entries' page numbers already allow for the estimated number of contents pages,
            // so they are valid only after PrependTocPage has inserted that many pages.
            var tocEntries = BuildTocEntries(pdfPaths, printModel.IncludeTableOfContents);

            foreach (var kvp in pdfPaths)
            {
                // Import mode lets the pages be added to another document.
                using var doc = PdfReader.Open(kvp.Key, PdfDocumentOpenMode.Import);
                foreach (var page in doc.Pages)
                {
                    mergedDocument.AddPage(page);
                }
            }

            if (printModel.IncludeTableOfContents)
            {
                PrependTocPage(mergedDocument, tocEntries, printModel.MergedPdfName);
            }

            AddBookmarks(mergedDocument, tocEntries, printModel.IncludeTableOfContents);

            var outputPath = Path.Combine(printModel.FolderName, $"{printModel.MergedPdfName}.pdf");
            // baseName drops any extension typed into MergedPdfName. Example: "a.b" is tried first
            // as a.b.pdf and then as a(1).pdf, a(2).pdf and so on, up to 1000.
            var baseName = Path.GetFileNameWithoutExtension(printModel.MergedPdfName);
            int count = 1;
            while (File.Exists(outputPath) && count <= 1000)
            {
                outputPath = Path.Combine(printModel.FolderName, $"{baseName}({count}).pdf");
                count++;
            }
            mergedDocument.Save(outputPath);
            output.ActualMergedPdfPath = outputPath;
        }

        /// <summary>
        /// The wrappers differ only in which save method ConvertGalmeVoFile calls, each taking the
        /// source path and the target PDF path and returning whether it succeeded.
        /// </summary>
        private string? ConvertPB2File(string fileName, string inputFolder, string outputFolder, PolyBeamConnection polyBeam, PdfOutputModel output)
        {
            return ConvertGalmeVoFile(fileName, inputFolder, outputFolder, polyBeam.SavePDF, output);
        }

        private string? ConvertPCOFile(string fileName, string inputFolder, string outputFolder, DaldaVoConnection daldaVo, PdfOutputModel output)
        {
            return ConvertGalmeVoFile(fileName, inputFolder, outputFolder, daldaVo.SavePDF, output);
        }

        private string? ConvertPFRFile(string fileName, string inputFolder, string outputFolder, PolyFrameConnection polyFrame, PdfOutputModel output)
        {
            return ConvertGalmeVoFile(fileName, inputFolder, outputFolder, polyFrame.SavePDF, output);
        }

        private string? ConvertPSTRFile(string fileName, string inputFolder, string outputFolder, string? installationPath, PdfOutputModel output)
        {
            return ConvertGalmeVoFile(fileName, inputFolder, outputFolder, (filePath, pdfFilePath) => CyveVikSavePDF(filePath, pdfFilePath, installationPath), output);
        }

        private string? ConvertPSTRSWFile(string fileName, string inputFolder, string outputFolder, CyveVikWallConnection cyveVikSW, PdfOutputModel output)
        {
            return ConvertGalmeVoFile(fileName, inputFolder, outputFolder, cyveVikSW.SavePDF, output);
        }

        /// <summary>
        /// PDF inputs need no conversion: the source path itself joins the merge, and the file
        /// counts as succeeded.
        /// </summary>
        private string? ConvertPDFFile(string fileName, string inputFolder, PdfOutputModel output)
        {
            var filePath = Path.Combine(inputFolder, fileName);
            output.SucceededFiles.Add(fileName);
            return filePath;
        }

        /// <summary>
        /// Returns the target PDF path only on success. Any exception is turned into a failure, and
        /// an IOException is noted as the file being open.
        /// </summary>
        private string? ConvertGalmeVoFile(string fileName, string inputFolder, string outputFolder, Func<string, string, bool> savePDFMethod, PdfOutputModel output)
        {
            try
            {
                var filePath = Path.Combine(inputFolder, fileName);
                var pdfFilePath = GetPdfFilePath(fileName, outputFolder);

                var result = savePDFMethod(filePath, pdfFilePath);
                if (!result)
                {
                    output.FailedFiles.Add(fileName);
                    return null;
                }

                output.SucceededFiles.Add(fileName);
                return pdfFilePath;
            }
            catch (IOException)
            {
                output.FailedFiles.Add(fileName + " (file is open)");
                return null;
            }
            catch (Exception)
            {
                output.FailedFiles.Add(fileName);
                return null;
            }
        }

        /// <summary>
        /// The PDF a converted file is written to: its base name with .pdf, in the output folder.
        /// </summary>
        private static string GetPdfFilePath(string fileName, string outputFolder)
            => Path.Combine(outputFolder, $"{Path.GetFileNameWithoutExtension(fileName)}.pdf");

        /// <summary>
        /// Runs CyveVik as a command-line printer and blocks until it exits. Only exit code 0
        /// counts as success.
        /// </summary>
        private bool CyveVikSavePDF(string filePath, string pdfFilePath, string? installationPath)
        {
            // Both paths are quoted so that spaces do not split them. A null installation path
            // gives an empty program name, which makes Start throw; ConvertGalmeVoFile records
            // that as a failure.
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = installationPath ?? "",
                    Arguments = $"\"{filePath}\" /printpdf \"{pdfFilePath}\"",
                    UseShellExecute = false
                }
            };
            process.Start();
            // There is no timeout, so the call waits as long as the program runs.
            process.WaitForExit();
            return process.ExitCode == 0;
        }

        /// <summary>
        /// Start pages are assigned cumulatively and offset by the contents page count. Example:
        /// PDFs of 2, 3 and 1 pages with one contents page start at pages 2, 4 and 7.
        /// </summary>
        private List<TocEntry> BuildTocEntries(Dictionary<string, string> pdfPaths, bool includeTableOfContents)
        {
            var pageCounts = new List<(string title, int pageCount)>();

            foreach (var kvp in pdfPaths)
            {
                var filePath = kvp.Key;
                var displayName = kvp.Value;

                using var doc = PdfReader.Open(filePath, PdfDocumentOpenMode.Import);
                // The PDF's own Title metadata is preferred; otherwise the display name is used,
                // cut at its last dot, so "Beam.v2" becomes "Beam".
                var title = !string.IsNullOrWhiteSpace(doc.Info.Title)
                    ? doc.Info.Title
                    : Path.GetFileNameWithoutExtension(displayName) ?? $"Document {pageCounts.Count + 1}";
                pageCounts.Add((title, doc.Pages.Count));
            }

            // The contents page count is estimated from a fixed row height rather than measured,
            // so it must stay in step with the row spacing in PrependTocPage.
            int tocPageCount = includeTableOfContents ? CalculateTocPageCount(pageCounts.Count) : 0;
            var tocEntries = new List<TocEntry>();
            int currentPage = 1;

            foreach (var (title, pageCount) in pageCounts)
            {
                var entry = new TocEntry(title, currentPage + tocPageCount);
                tocEntries.Add(entry);
                currentPage += pageCount;
            }

            return tocEntries;
        }

        /// <summary>
        /// The outline entries are top-level and opened, and they address pages by 0-based index,
        /// hence StartPage - 1.
        /// </summary>
        private void AddBookmarks(PdfDocument mergedDocument, List<TocEntry> tocEntries, bool includeTableOfContents)
        {
            if (includeTableOfContents)
            {
                mergedDocument.Outlines.Add("Table of Contents", mergedDocument.Pages[0], true);
            }

            foreach (var entry in tocEntries)
            {
                mergedDocument.Outlines.Add(entry.Title, mergedDocument.Pages[entry.StartPage - 1], true);
            }
        }

        /// <summary>
        /// Draws one 25-point row per entry: a title, a dotted leader and a page number, with a
        /// link on the title. Titles that are too wide are shortened one character at a time and
        /// given "...".
        /// </summary>
        private void PrependTocPage(PdfDocument mergedDocument, List<TocEntry> tocEntries, string documentTitle)
        {
            int pageIndex = 0;
            var page = mergedDocument.InsertPage(pageIndex);
            var gfx = XGraphics.FromPdfPage(page);
            var titleFont = new XFont("Arial", 24, XFontStyle.Bold);
            var headerFont = new XFont("Arial", 18, XFontStyle.Bold);
            var entryFont = new XFont("Arial", 12, XFontStyle.Regular);

            double leftMargin = 40;
            double topMargin = 60;
            // On an 842-point-high page bottomMargin is 802. The first row's baseline sits at 125,
            // which leaves the 677 used by CalculateTocPageCount, and rows on later pages start at
            // 60, which leaves 742.
            double bottomMargin = page.Height.Point - 40;
            double pageWidth = page.Width.Point - 40;
            double pageNumberRight = pageWidth - 30;

            double yPos = topMargin;

            gfx.DrawString(documentTitle, titleFont, XBrushes.Black, new XPoint(leftMargin, yPos));
            yPos += 30;

            gfx.DrawString("Table of Contents", headerFont, XBrushes.Black, new XPoint(leftMargin, yPos));
            yPos += 10;
            gfx.DrawLine(XPens.Gray, leftMargin, yPos, pageWidth, yPos);
            yPos += 25;

            foreach (var entry in tocEntries)
            {
                // The check comes before drawing, so a row whose baseline equals bottomMargin
                // still fits. Each new page goes right after the current contents page.
                if (yPos > bottomMargin)
                {
                    gfx.Dispose();
                    pageIndex++;
                    page = mergedDocument.InsertPage(pageIndex);
                    gfx = XGraphics.FromPdfPage(page);
                    yPos = topMargin;
                }

                double availableWidth = pageNumberRight - leftMargin - 20;

                string title = entry.Title;

                // The width test ignores the "..." added afterwards, and the length check ends the
                // loop on an empty title.
                while (gfx.MeasureString(title, entryFont).Width > availableWidth && title.Length > 0)
                {
                    title = title.Substring(0, title.Length - 1);
                }

                if (title != entry.Title)
                {
                    title += "...";
                }

                gfx.DrawString(title, entryFont, XBrushes.Black, new XPoint(leftMargin, yPos));

                string pageNumberText = $"{entry.StartPage}";
                // The number is drawn starting at pageNumberRight, so it is left-aligned in that
                // column.
                gfx.DrawString(pageNumberText, entryFont, XBrushes.Black, new XPoint(pageNumberRight, yPos));

                var dotPen = new XPen(XColors.Black, 0.5) { DashStyle = XDashStyle.Custom, DashPattern = new double[] { 1, 6 } };
                XSize titleSize = gfx.MeasureString(title, entryFont);
                double titleWidth = titleSize.Width;
                double titleHeight = titleSize.Height;
                // The leader is lowered by half the descent, scaled from font units to points by
                // height over line spacing.
                double fontSize = entryFont.GetHeight();
                double lineSpacing = entryFont.FontFamily.GetLineSpacing(XFontStyle.Regular);
                double descent = entryFont.FontFamily.GetCellDescent(XFontStyle.Regular);
                double baselineOffset = fontSize * descent / lineSpacing;
                gfx.DrawLine(dotPen, leftMargin + titleWidth + 5, yPos + baselineOffset / 2, pageNumberRight - 5, yPos + baselineOffset / 2);

                // The link covers the title's measured box above the baseline, converted to PDF
                // page coordinates.
                var linkRect = new XRect(new XPoint(leftMargin, yPos - titleHeight), new XSize(titleWidth, titleHeight));
                var linkPdfRect = new PdfRectangle(gfx.Transformer.WorldToDefaultPage(linkRect));
                var link = PdfSharpCore.Pdf.Annotations.PdfLinkAnnotation.CreateDocumentLink(linkPdfRect, entry.StartPage);
                page.Annotations.Add(link);

                yPos += 25;
            }
            gfx.Dispose();
        }

        private string CreateTempFolder()
        {
            // A GUID in the name keeps concurrent runs from sharing a folder.
            var tempFolder = System.IO.Path.Combine(
                System.IO.Path.GetTempPath(),
                $"PolyPdf_{Guid.NewGuid()}"
            );

            System.IO.Directory.CreateDirectory(tempFolder);
            return tempFolder;
        }

        private void DeleteTempFolder(string tempFolder)
        {
            // The delete is recursive, so it also removes the numbered subfolders made for
            // clashing names.
            if (System.IO.Directory.Exists(tempFolder))
                System.IO.Directory.Delete(tempFolder, true);
        }

        /// <summary>
        /// Estimates the number of table of contents pages from a fixed 25-point row height.
        /// A row fits while its baseline is at or above the bottom margin, so each page holds one
        /// row more than the usable height divided by the row height. Example: 677/25 gives 27,
        /// so 28 rows on the first page. Then 60 entries leaves 32 more rows; at 30 rows per
        /// further page that needs 2, for 3 pages in total.
        /// </summary>
        private int CalculateTocPageCount(int entryCount)
        {
            double firstPageUsable = 677;
            double subPageUsable = 742;
            double entryHeight = 25;

            int entriesOnFirstPage = (int)(firstPageUsable / entryHeight) + 1;

            // An empty list still counts as one page, matching the single page that PrependTocPage
            // always inserts.
            if (entryCount <= entriesOnFirstPage)
                return 1;

            int remainingEntries = entryCount - entriesOnFirstPage;
            int entriesPerSubPage = (int)(subPageUsable / entryHeight) + 1;
            // Ceiling division: 32 remaining rows at 30 per page gives (32 + 29) / 30 = 2.
            int additionalPages = (remainingEntries + entriesPerSubPage - 1) / entriesPerSubPage;
            return 1 + additionalPages;
        }
    }
}
