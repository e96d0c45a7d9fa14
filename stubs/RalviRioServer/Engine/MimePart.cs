// Stand-in for the archive engine's message parser: the headers and the text of a message's raw
// MIME bytes (RFC 5322 headers with RFC 2047 encoded words, multipart bodies, base64 and
// quoted-printable), as far as storing and searching messages needs them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace RalviRio
{
    internal sealed class MimePart
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static readonly Regex EncodedWord = new Regex(@"=\?([^?]+)\?([BbQq])\?([^?]*)\?=(\s+(?==\?))?");
        private static readonly Regex HeaderDate = new Regex(@"(\d{1,2})\s+([A-Za-z]{3})\w*\s+(\d{2,4})\s+(\d{1,2}):(\d{2})(?::(\d{2}))?\s*([+-]\d{4})?");

        private readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public MimePart(byte[] content)
            : this(Latin1.GetString(content))
        {
        }

        /// <summary>
        /// A part given as text of one character per byte.
        /// </summary>
        private MimePart(string raw)
        {
            Match end = Regex.Match(raw, @"\r?\n\r?\n");
            string head = end.Success ? raw.Substring(0, end.Index) : raw;
            string body = end.Success ? raw.Substring(end.Index + end.Length) : "";
            foreach (string line in Regex.Split(Regex.Replace(head, @"\r?\n[ \t]+", " "), @"\r?\n"))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && !headers.ContainsKey(line.Substring(0, colon).Trim()))
                    headers[line.Substring(0, colon).Trim()] = DecodeHeader(line.Substring(colon + 1).Trim());
            }
            string contentType = this["Content-Type"] ?? "text/plain";
            string boundary = Parameter(contentType, "boundary");
            Parts = new List<MimePart>();
            if (contentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && boundary != null)
            {
                string[] sections = Regex.Split(body, @"(?m)^--" + Regex.Escape(boundary) + @"(--)?[ \t]*\r?$\n?");
                Parts.AddRange(sections.Skip(1).Where(s => s.Trim().Length > 0).Select(s => new MimePart(s)));
            }
            else
            {
                FileName = Parameter(this["Content-Disposition"] ?? "", "filename") ?? Parameter(contentType, "name");
                IsAttachment = FileName != null || (this["Content-Disposition"] ?? "").StartsWith("attachment", StringComparison.OrdinalIgnoreCase);
                if (contentType.StartsWith("text/", StringComparison.OrdinalIgnoreCase))
                    Text = Charset(Parameter(contentType, "charset")).GetString(Latin1.GetBytes(DecodeBody(body)));
            }
        }

        public string this[string name]
        {
            get { return headers.TryGetValue(name, out string value) ? value : null; }
        }

        public List<MimePart> Parts { get; private set; }

        public string FileName { get; private set; }

        public bool IsAttachment { get; private set; }

        /// <summary>
        /// The decoded text of a text part; null for other parts.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// This part and all parts within it.
        /// </summary>
        public IEnumerable<MimePart> AllParts
        {
            get { return new[] { this }.Concat(Parts.SelectMany(p => p.AllParts)); }
        }

        /// <summary>
        /// The Date header in UTC; null where there is none that can be read.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                Match m = HeaderDate.Match(this["Date"] ?? "");
                int month = Array.IndexOf(CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames, m.Groups[2].Value.Length == 3 ? char.ToUpperInvariant(m.Groups[2].Value[0]) + m.Groups[2].Value.Substring(1).ToLowerInvariant() : "") + 1;
                if (!m.Success || month == 0)
                    return null;
                int year = int.Parse(m.Groups[3].Value);
                DateTime date;
                try
                {
                    date = new DateTime(year < 50 ? 2000 + year : year < 100 ? 1900 + year : year, month, int.Parse(m.Groups[1].Value),
                        int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value), m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0, DateTimeKind.Utc);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Such as 31 February, or hour 25.
                    return null;
                }
                string zone = m.Groups[7].Success ? m.Groups[7].Value : "+0000";
                return date - TimeSpan.FromMinutes((zone[0] == '-' ? -1 : 1) * (int.Parse(zone.Substring(1, 2)) * 60 + int.Parse(zone.Substring(3, 2))));
            }
        }

        private static string Parameter(string header, string name)
        {
            Match m = Regex.Match(header, @";\s*" + name + @"\s*=\s*(""([^""]*)""|[^;\s]+)", RegexOptions.IgnoreCase);
            return !m.Success ? null : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[1].Value;
        }

        private static Encoding Charset(string name)
        {
            try
            {
                return name == null ? Encoding.UTF8 : Encoding.GetEncoding(name);
            }
            catch (ArgumentException)
            {
                return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Encoded words are decoded (one that is not valid Base64 is kept as it is); other bytes
        /// above ASCII are taken as UTF-8.
        /// </summary>
        private static string DecodeHeader(string value)
        {
            return EncodedWord.Replace(Charset(null).GetString(Latin1.GetBytes(value)), m =>
            {
                string text = m.Groups[3].Value;
                try
                {
                    byte[] bytes = char.ToUpperInvariant(m.Groups[2].Value[0]) == 'B' ? Convert.FromBase64String(text) : Latin1.GetBytes(QuotedPrintable(text.Replace('_', ' ')));
                    return Charset(m.Groups[1].Value).GetString(bytes);
                }
                catch (FormatException)
                {
                    return m.Value;
                }
            });
        }

        /// <summary>
        /// The body's bytes (one character per byte) after its transfer encoding (as they are where
        /// that is not valid Base64).
        /// </summary>
        private string DecodeBody(string body)
        {
            string encoding = (this["Content-Transfer-Encoding"] ?? "").ToLowerInvariant();
            try
            {
                if (encoding == "base64")
                    return Latin1.GetString(Convert.FromBase64String(Regex.Replace(body, @"[^A-Za-z0-9+/=]", "")));
            }
            catch (FormatException)
            {
                return body;
            }
            return encoding == "quoted-printable" ? QuotedPrintable(Regex.Replace(body, @"=\r?\n", "")) : body;
        }

        private static string QuotedPrintable(string text)
        {
            return Regex.Replace(text, "=([0-9A-Fa-f]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString());
        }
    }
}
