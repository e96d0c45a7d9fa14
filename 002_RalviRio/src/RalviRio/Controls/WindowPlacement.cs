using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace RalviRio.Controls
{
    /// <summary>
    /// A window's position as text: "left,top,width,height,state" of its normal bounds.
    /// </summary>
    internal static class WindowPlacement
    {
        public static string GetWindowPos(Form form)
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            return string.Join(",", bounds.Left, bounds.Top, bounds.Width, bounds.Height, (int)form.WindowState);
        }

        /// <summary>
        /// A position that is missing, unreadable or off every screen leaves the window as it is.
        /// </summary>
        public static void SetWindowPos(Form form, string position)
        {
            if (position == null)
                return;
            string[] parts = position.Split(',');
            int[] values = new int[5];
            if (parts.Length != 5 || !Array.TrueForAll(parts, p => int.TryParse(p, NumberStyles.Integer, CultureInfo.InvariantCulture, out _)))
                return;
            for (int i = 0; i < 5; i++)
                values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
            Rectangle bounds = new Rectangle(values[0], values[1], values[2], values[3]);
            if (!Array.Exists(Screen.AllScreens, s => s.WorkingArea.IntersectsWith(bounds)))
                return;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = bounds;
            if ((FormWindowState)values[4] == FormWindowState.Maximized)
                form.WindowState = FormWindowState.Maximized;
        }
    }

    internal static class FocusHelper
    {
        /// <summary>
        /// Focuses the control once its window can take the focus.
        /// </summary>
        public static void Focus(Control control)
        {
            if (control.CanFocus)
                control.Focus();
            else
                control.HandleCreated += delegate { control.BeginInvoke((MethodInvoker)delegate { control.Focus(); }); };
        }
    }

    internal static class DpiScaler
    {
        /// <summary>
        /// A size in pixels at 96 dpi, scaled to the screen's dpi.
        /// </summary>
        public static int Apply(int pixels)
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                return (int)Math.Round(pixels * graphics.DpiX / 96f);
        }
    }

    internal static class ImageCache
    {
        /// <summary>
        /// The icon of that key (a member of RalviRio.Resources.Icons, such as "Export") at that size.
        /// </summary>
        public static Image Load(string key, int size)
        {
            var property = typeof(RalviRio.Resources.Icons).GetProperty(key + size, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return property == null ? new Bitmap(size, size) : (Image)property.GetValue(null, null);
        }
    }
}
