using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RalviRio.Common.DebugUI
{
    /// <summary>
    /// Diagnostic window: HTML typed on the left is shown on the right as it is when a message is
    /// displayed, without scripts, styles, embedded objects, event handler attributes and script links.
    /// </summary>
    internal sealed class HtmlSanitizerUI : Form
    {
        private static readonly Regex[] unsafeParts =
        {
            new Regex(@"<(script|style|object|embed|iframe)\b.*?(</\1\s*>|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline),
            new Regex(@"\s+on\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.IgnoreCase),
            new Regex(@"(href|src)\s*=\s*([""']?)\s*(javascript|vbscript):[^""'\s>]*\2", RegexOptions.IgnoreCase)
        };

        public HtmlSanitizerUI()
        {
            Text = "HTML sanitizer";
            Size = new Size(800, 480);
            TextBox input = new TextBox { Multiline = true, Dock = DockStyle.Left, Width = 390, ScrollBars = ScrollBars.Both };
            TextBox output = new TextBox { Multiline = true, Dock = DockStyle.Fill, ReadOnly = true, ScrollBars = ScrollBars.Both };
            input.TextChanged += delegate { output.Text = Sanitize(input.Text); };
            Controls.Add(output);
            Controls.Add(input);
        }

        public static string Sanitize(string html)
        {
            foreach (Regex part in unsafeParts)
                html = part.Replace(html, "");
            return html;
        }
    }
}
