using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    internal class MSTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        private string _cueBanner;
        private bool _cueBannerShowWhenFocused;

        /// <summary>
        /// Grey hint drawn over the box while it is empty.
        /// </summary>
        public string CueBanner
        {
            get { return _cueBanner; }
            set
            {
                _cueBanner = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When false, the hint disappears as soon as the box has the focus.
        /// </summary>
        public bool CueBannerShowWhenFocused
        {
            get { return _cueBannerShowWhenFocused; }
            set
            {
                _cueBannerShowWhenFocused = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The text without leading and trailing white space; null when nothing is left.
        /// </summary>
        public string TextNormalized
        {
            get
            {
                string text = Text.Trim();
                return text.Length == 0 ? null : text;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_PAINT && TextLength == 0 && !string.IsNullOrEmpty(_cueBanner) && (_cueBannerShowWhenFocused || !Focused))
            {
                using (Graphics graphics = CreateGraphics())
                {
                    TextRenderer.DrawText(graphics, _cueBanner, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                }
            }
        }
    }
}
