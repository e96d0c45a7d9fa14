using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Heading of a group of fields: the text, followed by a line to the right edge.
    /// </summary>
    internal class GroupLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int textWidth = string.IsNullOrEmpty(Text) ? 0 : TextRenderer.MeasureText(e.Graphics, Text, Font).Width;
            int y = ClientSize.Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, textWidth, y, ClientSize.Width, y);
        }
    }
}
