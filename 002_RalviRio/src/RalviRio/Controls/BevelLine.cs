using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// An etched horizontal line across the middle of the control, as a separator.
    /// </summary>
    internal class BevelLine : Control
    {
        public BevelLine()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle line = new Rectangle(0, ClientSize.Height / 2, ClientSize.Width, 2);
            ControlPaint.DrawBorder3D(e.Graphics, line, Border3DStyle.Etched, Border3DSide.Top);
        }
    }
}
