using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.Common.ExternalSystems
{
    /// <summary>
    /// The 16x16 icons of the element types, one per type in the order of EType: a square of the
    /// type's own colour.
    /// </summary>
    public class ExternalSystemTypeIconHolder
    {
        private readonly EType[] types = (EType[])Enum.GetValues(typeof(EType));

        public ExternalSystemTypeIconHolder()
        {
            this.Image16Collection = new ImageList { ImageSize = new Size(16, 16) };
            foreach (var type in this.types)
            {
                var image = new Bitmap(16, 16);
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, ((int)type * 67) % 256, ((int)type * 131) % 256, ((int)type * 199) % 256)), 2, 2, 12, 12);
                }

                this.Image16Collection.Images.Add(image);
            }
        }

        public ImageList Image16Collection { get; }

        public int GetImage16Index(EType type)
        {
            return Array.IndexOf(this.types, type);
        }
    }
}
