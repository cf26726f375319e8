using MigraDocCore.DocumentObjectModel;
using PdfSharpCore.Pdf.IO;
using Xunit;
using Std = EvmeLia.Migradoc.Standard.Library;

namespace EvmeLia.Migradoc.Library.Tests;

public class ReportPdfTests
{
    /// <summary>
    /// A fresh GUID folder for each call keeps the files of tests running side by side apart.
    /// </summary>
    private static string TempFile(string name) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), name);

    [Fact]
    public void StandardReport_RendersHeaderTablesEquationAndWatermark()
    {
        var document = Std.Factories.DocumentFactory.GetDocument();
        // The asserted "AL 1 / 2" shows that [initials] takes letters only from "ann" and "lee",
        // and that the page placeholders become "1 / 2".
        new Std.Models.Header { DocumentTitle = "Beam B1", UserName = "ann 2b lee", HeaderTopLeft = "[title]", HeaderTopRight = "[initials] [page]/[pages]" }.AddToDocument(document);
        new Std.Models.Footer { ProgramNameVersionText = "Prog 1.0", LicenseTypeText = "Student" }.AddToDocument(document);
        var section = document.LastSection;
        section.AddParagraph("Input", "Heading1");
        var table = Std.Factories.TableFactory.SetupStandardInputTable(new[] { 5.0, 5.0 });
        table.Rows[0].Cells[0].AddParagraph("Span");
        Std.Extensions.TableExtensions.AddTableRowWithTextLeftLeft(table, new Std.Models.CustomParagraph("L_{span}").Paragraph, new Std.Models.CustomParagraph("6.0 m").Paragraph);
        section.Add(table);
        section.AddPageBreak();
        section.AddParagraph("Check", "Heading2");
        var equations = Std.Factories.TableFactory.SetupStandardDesignEquationTable(new[] { 8.0, 8.0 });
        Std.Extensions.TableExtensions.AddTableRowWithTextLeftLeft(equations, new Std.Models.CustomParagraph("Mcr = 12.5 kNm").Paragraph, null);
        section.Add(equations);

        var path = TempFile("report");
        // This CreatePdf is given the path without an extension and writes path + ".pdf", which is
        // the file opened below.
        Std.Extensions.DocumentExtensions.CreatePdf(document, path, "Student license");

        using var pdf = PdfReader.Open(path + ".pdf", PdfDocumentOpenMode.Import);
        Assert.Equal(2, pdf.PageCount);
        var first = PdfText.Read(pdf.Pages[0]);
        var second = PdfText.Read(pdf.Pages[1]);
        Assert.Contains("Beam B1", first);
        Assert.Contains("AL 1 / 2", first);
        Assert.Contains("Page 1 of 2", first);
        Assert.Contains("Input", first);
        Assert.Contains("Span", first);
        // "_{span}" becomes its own subscript run, and PdfText puts a space between runs.
        Assert.Contains("L span 6.0 m", first);
        Assert.Contains("Student license", first);
        Assert.Contains("AL 2 / 2", second);
        Assert.Contains("Check", second);
        // "Mcr" is split into "M" and subscript "cr" without any underscore. The CustomParagraph
        // test below shows the same split.
        Assert.Contains("M cr = 12.5 kNm", second);
        Assert.Contains("Student license", second);
    }

    [Fact]
    public void StandardReport_WithoutWatermarkText_HasNoWatermark()
    {
        var document = Std.Factories.DocumentFactory.GetDocument();
        document.LastSection.AddParagraph("Body", "Normal");

        // No watermark text is passed and no footer is added, so "Student" must not appear
        // anywhere on the page.
        using var pdf = PdfReader.Open(new MemoryStream(Std.Extensions.DocumentExtensions.GetPDFAsBytes(document)), PdfDocumentOpenMode.Import);

        Assert.Equal(1, pdf.PageCount);
        var text = PdfText.Read(pdf.Pages[0]);
        Assert.Contains("Body", text);
        Assert.DoesNotContain("Student", text);
    }

    [Fact]
    public void Report_RendersHeaderInputTableEquationAndWatermark()
    {
        var document = Factories.DocumentFactory.GetDocument();
        new Models.Header { DocumentTitle = "Column C2", UserName = "Bo Ek", HeaderTopLeft = "[title] [initials]", HeaderTopRight = "[page] of [pages]" }.AddToDocument(document);
        var section = document.LastSection;
        section.AddParagraph("Loads", "Heading1");
        var table = Factories.TableFactory.SetupStandardInputTable(new[] { 8.0, 8.0 });
        table.Rows[0].Cells[0].AddParagraph("Load");
        section.Add(table);
        section.AddPageBreak();
        var equations = Factories.TableFactory.SetupStandardDesignEquationTable(new[] { 16.0 });
        equations.AddRow().Cells[0].Add(new Models.CustomParagraph("χLT = 0.8").Paragraph);
        Extensions.SectionExtensions.Add(section, new List<MigraDocCore.DocumentObjectModel.Tables.Table> { equations });

        // Unlike the Std variant, this CreatePdf gets the full file name with ".pdf", and the same
        // path is opened.
        var path = TempFile("report.pdf");
        Extensions.DocumentExtensions.CreatePdf(document, path, "Student license");

        using var pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import);
        Assert.Equal(2, pdf.PageCount);
        var first = PdfText.Read(pdf.Pages[0]);
        var second = PdfText.Read(pdf.Pages[1]);
        // "Bo Ek" gives the initials "BE".
        Assert.Contains("Column C2 BE", first);
        Assert.Contains("1 of 2", first);
        Assert.Contains("Loads", first);
        Assert.Contains("Load", first);
        Assert.Contains("Student license", first);
        Assert.Contains("2 of 2", second);
        Assert.Contains("χ LT = 0.8", second);
        Assert.Contains("Student license", second);
    }

    [Fact]
    public void CustomParagraph_SplitsSubscriptsAndDropsWhitespaceRuns()
    {
        // "_{Ed}" is a braced multi-letter subscript. "_ " is a whitespace run and is dropped, and
        // "_x" is a one-letter subscript.
        var elements = new Std.Models.CustomParagraph("Mcr = 5 and_{Ed}_ _x", "Normal").Paragraph.Elements.Cast<FormattedText>().ToList();

        Assert.Equal(new[] { "M", "cr", " = 5 and", "Ed", "x" }, elements.Select(e => ((Text)e.Elements[0]).Content));
        Assert.Equal(new[] { false, true, false, true, false }, elements.Select(e => e.Subscript));
    }
}
