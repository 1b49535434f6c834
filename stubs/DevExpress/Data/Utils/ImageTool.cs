// Stand-in for DevExpress.Data.Utils: where an image is drawn in a box for a sizing mode.
using System;
using System.Drawing;
using DevExpress.XtraPrinting;

namespace DevExpress.Data.Utils
{
    public static class ImageTool
    {
        /// <summary>
        /// The rectangle of the box that an image of the given size covers. ZoomImage scales it to the largest size
        /// that fits with its aspect ratio kept, centred in the box.
        /// </summary>
        public static RectangleF CalculateImageRect(RectangleF bounds, SizeF imageSize, ImageSizeMode sizeMode)
        {
            float scale = Math.Min(bounds.Width / imageSize.Width, bounds.Height / imageSize.Height);
            var size = new SizeF(imageSize.Width * scale, imageSize.Height * scale);
            return new RectangleF(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);
        }
    }
}
