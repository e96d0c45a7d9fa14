// Stand-in for the outside ExpertPdf library (PDF to text converter): only the members that
// the PDF reader calls. The text extraction is handed on to the NuGet package PdfPig.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace ExpertPdf
{
    public enum TextLayout
    {
        OriginalLayout
    }

    public class PdfToTextConverter
    {
        public string LicenseKey { get; set; }

        public bool AddHtmlMetaTags { get; set; }

        public TextLayout Layout { get; set; }

        public string ConvertToText(string pdfFileName)
        {
            StringBuilder text = new StringBuilder();
            using (PdfDocument document = PdfDocument.Open(pdfFileName))
            {
                foreach (Page page in document.GetPages())
                {
                    if (page.Number > 1)
                        text.Append('\f');
                    foreach (List<Word> line in LinesOf(page))
                        text.AppendLine(string.Join(" ", line.Select(w => w.Text)));
                }
            }
            return text.ToString();
        }

        // OriginalLayout: the words of a line left to right, the lines top to bottom.
        private static IEnumerable<List<Word>> LinesOf(Page page)
        {
            List<List<Word>> lines = new List<List<Word>>();
            foreach (Word word in page.GetWords().OrderByDescending(w => w.BoundingBox.Bottom))
            {
                List<Word> last = lines.LastOrDefault();
                if (last != null && Math.Abs(last[0].BoundingBox.Bottom - word.BoundingBox.Bottom) <= word.BoundingBox.Height / 2)
                    last.Add(word);
                else
                    lines.Add(new List<Word> { word });
            }
            return lines.Select(line => line.OrderBy(w => w.BoundingBox.Left).ToList());
        }
    }
}
