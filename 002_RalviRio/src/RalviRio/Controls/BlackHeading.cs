using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Dark title bar above a pane: its Text in white bold on the left; child controls (such as
    /// tool bar buttons) dock inside it.
    /// </summary>
    internal class BlackHeading : Panel
    {
        public BlackHeading()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.FromArgb(54, 57, 61);
            ForeColor = Color.White;
            Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The text stops where the first child control (docked right) begins.
            int right = ClientSize.Width;
            foreach (Control child in Controls)
            {
                if (child.Visible)
                {
                    right = Math.Min(right, child.Left);
                }
            }
            Rectangle bounds = new Rectangle(6, 0, Math.Max(0, right - 6), ClientSize.Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, bounds, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }
}
