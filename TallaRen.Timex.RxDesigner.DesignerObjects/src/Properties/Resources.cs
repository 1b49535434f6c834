using System.Drawing;

namespace TallaRen.Timex.RxDesigner.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// The placeholder picture of a photo element: a blank grey portrait (3:4).
        /// </summary>
        internal static Bitmap user { get; } = CreateUser();

        static Bitmap CreateUser()
        {
            var bitmap = new Bitmap(90, 120);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.Gainsboro);
            return bitmap;
        }
    }
}
