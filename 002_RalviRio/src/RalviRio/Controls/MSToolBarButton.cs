using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// Flat button of a heading bar: it shows only its image, centred, and lightens while the mouse
    /// is over it. Its Text is not drawn.
    /// </summary>
    internal class MSToolBarButton : Button
    {
        private bool _mouseOver;

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _mouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseOver = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_mouseOver)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(48, Color.White)))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
            if (Image != null)
            {
                e.Graphics.DrawImage(Image, (ClientSize.Width - Image.Width) / 2, (ClientSize.Height - Image.Height) / 2, Image.Width, Image.Height);
            }
        }
    }
}
