/*
 * Extracts the text of the PDF named by the first argument with ExpertPdf's converter and writes
 * it to the path in the second, returning 0 on success and 1 on any failure.
 */
using System;
using System.IO;
using ExpertPdf;

namespace zaldatix.RalviRio.PDFReader {

    public class Program 
    {
        public static int Main(string[] args)
        {
            try
            {
                // Any argument count other than two throws, which the catch below turns into exit
                // code 1.
                if (args.Length != 2)
                {
                    throw new ArgumentNullException();
                }
                PdfToTextConverter converter = new PdfToTextConverter();
                converter.LicenseKey = "YOUR_LICENSE_KEY";
                converter.AddHtmlMetaTags = false;
                converter.Layout = TextLayout.OriginalLayout;

                string text = converter.ConvertToText(args[0]);

                // Save the extracted text to a file
                File.WriteAllText(args[1], text);
                return 0;
            }
            catch (Exception e)
            {
                // The full exception, stack trace included, goes to standard output.
                Console.WriteLine(e.ToString());
                return 1;
            }
        }
    }
}
