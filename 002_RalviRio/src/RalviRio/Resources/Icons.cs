/*
 * Every icon property calls one shared helper, so each read builds a new Bitmap of the stated
 * square size. Nothing is cached, and each caller gets its own instance that it may dispose
 * without affecting any other reader.
 */
using System.Drawing;

namespace RalviRio.Resources
{
    /// <summary>
    /// The application's icons, named by motif and size in pixels. Each is a blank, transparent
    /// placeholder bitmap of its size made here; every read returns a new bitmap.
    /// </summary>
    internal static class Icons
    {
        /// <summary>
        /// new Bitmap(width, height) makes a 32-bit ARGB image whose pixels start as all zero,
        /// which makes it fully transparent. Passing size for both sides keeps it square, for
        /// example 16 by 16.
        /// </summary>
        private static Bitmap Blank(int size)
        {
            return new Bitmap(size, size);
        }

        /// <summary>
        /// These are expression-bodied getters, not stored fields, so Icons.Backup16 ==
        /// Icons.Backup16 is false. Code that reads one repeatedly allocates a bitmap each time.
        /// </summary>
        public static Bitmap Backup16 => Blank(16);
        public static Bitmap Certificate16 => Blank(16);
        public static Bitmap ChartPie16 => Blank(16);
        public static Bitmap Clock16 => Blank(16);
        public static Bitmap CodesOfLaw16 => Blank(16);
        public static Bitmap Connection16 => Blank(16);
        public static Bitmap ConsoleNetwork16 => Blank(16);
        public static Bitmap DataCopy16 => Blank(16);
        public static Bitmap DataMail16 => Blank(16);
        public static Bitmap DataScroll16 => Blank(16);
        public static Bitmap DataSearch16 => Blank(16);
        public static Bitmap DateTime16 => Blank(16);
        public static Bitmap DebugMenu16 => Blank(16);
        public static Bitmap Delete16 => Blank(16);
        public static Bitmap DirectorySync16 => Blank(16);
        public static Bitmap Export16 => Blank(16);
        public static Bitmap FolderClosed16 => Blank(16);
        public static Bitmap FolderClosedGray16 => Blank(16);
        public static Bitmap Help16 => Blank(16);
        public static Bitmap Home16 => Blank(16);
        public static Bitmap Import16 => Blank(16);
        public static Bitmap Info16 => Blank(16);
        public static Bitmap Key16 => Blank(16);
        public static Bitmap Preferences16 => Blank(16);
        public static Bitmap RebuildIndex16 => Blank(16);
        public static Bitmap Schedule16 => Blank(16);
        public static Bitmap Search16 => Blank(16);
        public static Bitmap ServerClientExchange16 => Blank(16);
        public static Bitmap ServerMail16 => Blank(16);
        public static Bitmap Software16 => Blank(16);
        public static Bitmap TableInfo16 => Blank(16);
        public static Bitmap User16 => Blank(16);

        /// <summary>
        /// The only 32-pixel icon; the other groups are 16 and 48 pixels.
        /// </summary>
        public static Bitmap RalviRioServer32 => Blank(32);

        /// <summary>
        /// The 48-pixel set overlaps the 16-pixel set in several motifs, such as Backup, Clock and
        /// Export, but each size is a separate property.
        /// </summary>
        public static Bitmap Backup48 => Blank(48);
        public static Bitmap Clock48 => Blank(48);
        public static Bitmap DataGear48 => Blank(48);
        public static Bitmap DataVerify48 => Blank(48);
        public static Bitmap DirectorySync48 => Blank(48);
        public static Bitmap Export48 => Blank(48);
        public static Bitmap Import48 => Blank(48);
        public static Bitmap RebuildIndex48 => Blank(48);
        public static Bitmap StatusReport48 => Blank(48);
        public static Bitmap SymbolParagraph48 => Blank(48);
    }
}
