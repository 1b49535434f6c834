using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TallaRen.Timex.Shared.Convertors
{
    public static class ImageConverters
    {
        /// <summary>
        /// The image as PNG file bytes; null for no image.
        /// </summary>
        public static byte[] ImageToByteArray(this Image image)
        {
            if (image == null)
                return null;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The image of image file bytes; null for none.
        /// </summary>
        public static Image ByteArrayToImage(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            using (var stream = new MemoryStream(bytes))
                return new Bitmap(Image.FromStream(stream));
        }
    }
}
