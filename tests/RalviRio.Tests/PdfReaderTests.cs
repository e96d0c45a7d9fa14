/*
 * Tests a command-line PDF-to-text converter. Each test builds PDFs with PdfPig's document builder
 * in a temporary directory owned by that test instance. It then calls the converter's Main with
 * input and output paths and checks the exit code and the text file written.
 */
using System;
using System.IO;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using PdfReader = zaldatix.RalviRio.PDFReader.Program;

public class PdfReaderTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own GUID-named
    /// directory, and Dispose deletes it recursively with all that was written there.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "pdfreader-" + Guid.NewGuid().ToString("N"));

    public PdfReaderTests() => Directory.CreateDirectory(dir);

    public void Dispose() => Directory.Delete(dir, true);

    private string WritePdf(params string[][] pages)
    {
        PdfDocumentBuilder builder = new PdfDocumentBuilder();
        PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
        foreach (string[] lines in pages)
        {
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            for (int i = 0; i < lines.Length; i++)
                page.AddText(lines[i], 12, new UglyToad.PdfPig.Core.PdfPoint(50, 700 - 20 * i), font);
        }
        // Every call writes to the same in.pdf, so a second call within one test overwrites the
        // first file.
        string path = Path.Combine(dir, "in.pdf");
        File.WriteAllBytes(path, builder.Build());
        return path;
    }

    [Fact]
    public void ConvertsEveryPageInOrder()
    {
        string pdf = WritePdf(new[] { "First page top", "first page bottom" }, new[] { "Second page text" });
        string txt = Path.Combine(dir, "out.txt");

        Assert.Equal(0, PdfReader.Main(new[] { pdf, txt }));

        string text = File.ReadAllText(txt);
        int top = text.IndexOf("First page top", StringComparison.Ordinal);
        int bottom = text.IndexOf("first page bottom", StringComparison.Ordinal);
        int second = text.IndexOf("Second page text", StringComparison.Ordinal);
        // The three offsets must rise in order: top line, then bottom line, then the second page.
        // If that fails, the whole extracted text is shown as the failure message.
        Assert.True(top >= 0 && top < bottom && bottom < second, text);
    }

    [Fact]
    public void RejectsWrongArgumentCountAndUnreadableFiles()
    {
        string notPdf = Path.Combine(dir, "not.pdf");
        File.WriteAllText(notPdf, "plain text");

        // A single argument and a file that is not a PDF both give exit code 1. The next check
        // shows that a failed conversion leaves no output file.
        Assert.Equal(1, PdfReader.Main(new[] { notPdf }));
        Assert.Equal(1, PdfReader.Main(new[] { notPdf, Path.Combine(dir, "out.txt") }));
        Assert.False(File.Exists(Path.Combine(dir, "out.txt")));
    }
}
