/*
 * Runs PolyPdfService.Execute end to end on real PDFs written into fresh temp folders, then
 * reopens each result with PdfSharpCore to check page counts, page text, link annotations and
 * outline targets. The helpers build the input PDFs and turn a page reference back into a page
 * index. The module initializer sets XDG_DATA_HOME before any test runs, so every test that loads
 * or saves settings shares one temp settings location for the whole run. One test writes a shell
 * script and marks it executable, so it needs a Unix file system.
 */
using System.Runtime.CompilerServices;
using EvmeLia.Migradoc.Library.Tests;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.Annotations;
using PdfSharpCore.Pdf.IO;
using PolyPDF.Library.Models;
using PolyPDF.Library.Services;
using Xunit;

namespace PolyPDF.Library.Tests;

public class PolyPdfServiceTests
{
    /// <summary>
    /// The settings file lives under LocalApplicationData; point it at a new temp folder before
    /// SettingService is first touched, so no test reads or writes the user's own settings.
    /// </summary>
    [ModuleInitializer]
    internal static void UseTempAppData() =>
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", NewFolder());

    /// <summary>
    /// Each call creates a new uniquely named folder under the temp path, so no test sees another
    /// test's files; the folders are not deleted afterwards.
    /// </summary>
    private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    /// <summary>
    /// Each page is stamped with the file name without its extension and the page number, so a
    /// 3-page a.pdf gets "a page 1" to "a page 3". The title is set only when one is given, and the
    /// tests expect it to replace the file name in the table of contents and the outlines.
    /// </summary>
    private static void WritePdf(string path, int pages, string? title = null)
    {
        using var doc = new PdfDocument();
        if (title != null) doc.Info.Title = title;
        for (int i = 0; i < pages; i++)
        {
            using var gfx = XGraphics.FromPdfPage(doc.AddPage());
            gfx.DrawString($"{Path.GetFileNameWithoutExtension(path)} page {i + 1}", new XFont("Arial", 12), XBrushes.Black, new XPoint(50, 50));
        }
        doc.Save(path);
    }

    /// <summary>
    /// Links and outlines point at page objects rather than page numbers, so this finds the
    /// zero-based index of the page with that reference, or -1 if no page matches.
    /// </summary>
    private static int PageIndex(PdfDocument pdf, PdfItem page) => pdf.Pages.Cast<PdfPage>().ToList().FindIndex(p => p.Reference == page);

    /// <summary>
    /// With a table of contents: 1 contents page plus 3 pages from a and 2 from b gives 6 pages.
    /// That puts a at index 1 (printed page 2) and b at index 4 (printed page 5). The missing
    /// gone.pdf is reported without its extension and gets no link.
    /// </summary>
    [Fact]
    public void Execute_MergesPdfsBehindLinkedTableOfContents_AndReportsMissingFile()
    {
        var folder = NewFolder();
        WritePdf(Path.Combine(folder, "a.pdf"), 3, "Alpha report");
        WritePdf(Path.Combine(folder, "b.pdf"), 2);
        var files = new[] { "a.pdf", "gone.pdf", "b.pdf" }.Select(f => new FileModel(f)).ToList();
        var printModel = new PrintModel(folder, files, new List<FileModel>()) { MergedPdfName = "Bundle" };

        var output = new PolyPdfService().Execute(printModel);

        Assert.Equal(new[] { "gone (file no longer exists)" }, output.FailedFiles);
        Assert.Equal(new[] { "a.pdf", "b.pdf" }, output.SucceededFiles);
        Assert.Equal(Path.Combine(folder, "Bundle.pdf"), output.ActualMergedPdfPath);

        using var merged = PdfReader.Open(output.ActualMergedPdfPath, PdfDocumentOpenMode.Import);
        Assert.Equal(6, merged.PageCount);
        var toc = PdfText.Read(merged.Pages[0]);
        Assert.Contains("Bundle", toc);
        Assert.Contains("Table of Contents", toc);
        Assert.Contains("Alpha report 2", toc);
        Assert.Contains("b 5", toc);
        Assert.Contains("b page 1", PdfText.Read(merged.Pages[4]));

        // The first element of each link's /Dest array is the target page reference, so this
        // yields the link targets in contents order.
        var linkTargets = merged.Pages[0].Annotations.Cast<PdfAnnotation>()
            .Select(a => PageIndex(merged, a.Elements.GetArray("/Dest").Elements[0]))
            .ToList();
        Assert.Equal(new[] { 1, 4 }, linkTargets);
        Assert.Equal(new[] { "Table of Contents", "Alpha report", "b" }, merged.Outlines.Select(o => o.Title));
        Assert.Equal(new[] { 0, 1, 4 }, merged.Outlines.Select(o => PageIndex(merged, o.DestinationPage.Reference)));
    }

    /// <summary>
    /// With no contents page, the merge holds only 2 + 1 pages and the outlines start at index 0.
    /// Because Bundle.pdf already exists, the output goes to Bundle(1).pdf and the older file is
    /// left as it was.
    /// </summary>
    [Fact]
    public void Execute_WithoutTableOfContents_KeepsExistingMergedFile()
    {
        var folder = NewFolder();
        WritePdf(Path.Combine(folder, "a.pdf"), 2);
        WritePdf(Path.Combine(folder, "b.pdf"), 1);
        File.WriteAllText(Path.Combine(folder, "Bundle.pdf"), "older file");
        var printModel = new PrintModel(folder, new List<FileModel> { new("a.pdf"), new("b.pdf") }, new List<FileModel>())
        {
            MergedPdfName = "Bundle",
            IncludeTableOfContents = false,
        };

        var output = new PolyPdfService().Execute(printModel);

        Assert.Equal(Path.Combine(folder, "Bundle(1).pdf"), output.ActualMergedPdfPath);
        Assert.Equal("older file", File.ReadAllText(Path.Combine(folder, "Bundle.pdf")));
        using var merged = PdfReader.Open(output.ActualMergedPdfPath, PdfDocumentOpenMode.Import);
        Assert.Equal(3, merged.PageCount);
        Assert.Contains("a page 1", PdfText.Read(merged.Pages[0]));
        Assert.Equal(new[] { 0, 2 }, merged.Outlines.Select(o => PageIndex(merged, o.DestinationPage.Reference)));
    }

    /// <summary>
    /// 25 one-page inputs still fit on a single contents page, so doc25 lands on printed page 26
    /// and the outlines cover indexes 0 to 25 in order.
    /// </summary>
    [Fact]
    public void Execute_TableOfContentsFillingOnePage_LinksEachDocumentToItsPage()
    {
        var folder = NewFolder();
        var files = new List<FileModel>();
        for (int i = 1; i <= 25; i++)
        {
            WritePdf(Path.Combine(folder, $"doc{i:00}.pdf"), 1);
            files.Add(new FileModel($"doc{i:00}.pdf"));
        }
        var printModel = new PrintModel(folder, files, new List<FileModel>()) { MergedPdfName = "Bundle" };

        var output = new PolyPdfService().Execute(printModel);

        using var merged = PdfReader.Open(output.ActualMergedPdfPath, PdfDocumentOpenMode.Import);
        Assert.Equal(26, merged.PageCount);
        Assert.Contains("doc25 26", PdfText.Read(merged.Pages[0]));
        Assert.Equal(Enumerable.Range(0, 26), merged.Outlines.Select(o => PageIndex(merged, o.DestinationPage.Reference)));
    }

    [Fact]
    public void Execute_TwoInputsOfTheSameName_MergesBothAndRewritesThePdfBesideThem()
    {
        var folder = NewFolder();
        // Stand-in for the CyveVik printer: "copies" its input (here already a PDF) to the PDF path.
        var printer = Path.Combine(folder, "printer.sh");
        // The script copies its first argument to its third, so the printed PDF is the input file
        // written below.
        File.WriteAllText(printer, "#!/bin/sh\ncp \"$1\" \"$3\"\n");
        File.SetUnixFileMode(printer, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        // The saved printer path persists in the shared settings location, so later tests that
        // load settings will read it.
        var settings = SettingService.Load();
        settings.CyveVikPath = printer;
        SettingService.Save(settings);
        WritePdf(Path.Combine(folder, "Wall.pstr"), 1, "Stringer");
        WritePdf(Path.Combine(folder, "Wall.pstrapi"), 2, "Stringer API");
        var printModel = new PrintModel(folder, new List<FileModel> { new("Wall.pstr"), new("Wall.pstrapi") }, new List<FileModel>()) { MergedPdfName = "Bundle" };

        var output = new PolyPdfService().Execute(printModel);

        Assert.Equal(new[] { "Wall.pstr", "Wall.pstrapi" }, output.SucceededFiles);
        using var merged = PdfReader.Open(output.ActualMergedPdfPath, PdfDocumentOpenMode.Import);
        // 1 contents page, plus 1 page from Wall.pstr and 2 from Wall.pstrapi, gives 4 pages.
        Assert.Equal(4, merged.PageCount);
        Assert.Equal(new[] { "Table of Contents", "Stringer", "Stringer API" }, merged.Outlines.Select(o => o.Title));

        // Without merging, a second run finds the first run's PDF beside its source and writes
        // that PDF again.
        File.Delete(Path.Combine(folder, "Wall.pstrapi"));
        WritePdf(Path.Combine(folder, "Wall.pdf"), 1, "Older");
        // An existing Wall.pdf titled Older sits beside Wall.pstr. The title check below shows
        // that printing Wall.pstr overwrote it, not that the older file was kept.
        var rerun = new PrintModel(folder, new List<FileModel> { new("Wall.pdf"), new("Wall.pstr") }, new List<FileModel>()) { MergePdfs = false };

        var rerunOutput = new PolyPdfService().Execute(rerun);

        Assert.Equal(new[] { "Wall.pdf", "Wall.pstr" }, rerunOutput.SucceededFiles);
        using var rewritten = PdfReader.Open(Path.Combine(folder, "Wall.pdf"), PdfDocumentOpenMode.Import);
        Assert.Equal("Stringer", rewritten.Info.Title);
        // The run must leave no subfolder inside the input folder.
        Assert.Empty(Directory.GetDirectories(folder));
    }

    /// <summary>
    /// The first assertion expects the default value, so it holds only while no test saves a
    /// different DaldaVoPath before this one. After saving, fields that were not changed still
    /// match the defaults of a new settings object.
    /// </summary>
    [Fact]
    public void SettingService_LoadsDefaultsThenWhatWasSaved()
    {
        Assert.Equal(new PolyPdfSettings().DaldaVoPath, SettingService.Load().DaldaVoPath);

        var settings = new PolyPdfSettings { DaldaVoPath = "/opt/daldavo/DaldaVo.DesktopUI.exe" };
        SettingService.Save(settings);

        var loaded = SettingService.Load();
        Assert.Equal("/opt/daldavo/DaldaVo.DesktopUI.exe", loaded.DaldaVoPath);
        Assert.Equal(settings.PolyBeamPath, loaded.PolyBeamPath);
    }
}
