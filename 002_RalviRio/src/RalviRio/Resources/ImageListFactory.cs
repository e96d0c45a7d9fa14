using System.Drawing;
using System.Windows.Forms;

namespace RalviRio.Resources
{
    internal static class ImageListFactory
    {
        /// <summary>
        /// Builds a 32-bit image list of square images of the given size plus padding; each image
        /// is drawn scaled to that size, offset by the left and top padding.
        /// </summary>
        public static ImageList CreateImageList(int size, Padding padding, params Image[] images)
        {
            ImageList imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(size + padding.Horizontal, size + padding.Vertical);
            foreach (Image image in images)
            {
                Bitmap bitmap = new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.DrawImage(image, padding.Left, padding.Top, size, size);
                }
                imageList.Images.Add(bitmap);
            }
            return imageList;
        }
    }
}
