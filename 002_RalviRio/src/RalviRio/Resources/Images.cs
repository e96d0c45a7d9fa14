using System.Drawing;

namespace RalviRio.Resources
{
    /// <summary>
    /// The application's larger pictures: blank, transparent placeholder bitmaps in the size of
    /// the picture boxes that show them; every read returns a new bitmap.
    /// </summary>
    internal static class Images
    {
        public static Bitmap LoginDialogHeader => new Bitmap(410, 81);

        public static Bitmap SetupWizard => new Bitmap(158, 303);
    }
}
