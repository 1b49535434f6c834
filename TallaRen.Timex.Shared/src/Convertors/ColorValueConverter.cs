/*
 * Lets XPO store a Color in an int column. Opaque red, for example, is saved as -65536 and read
 * back through FromArgb.
 */
using System;
using System.Drawing;
using DevExpress.Xpo.Metadata;

namespace TallaRen.Timex.Shared.Convertors
{
    /// <summary>
    /// Stores a colour as its ARGB number.
    /// </summary>
    public sealed class ColorValueConverter : ValueConverter
    {
        public override Type StorageType => typeof(int);

        public override object ConvertToStorageType(object value)
        {
            return value == null ? null : (object) ((Color) value).ToArgb();
        }

        public override object ConvertFromStorageType(object value)
        {
            // A null column reads as Color.Empty, and saving that again writes 0, its ARGB value.
            return value == null ? Color.Empty : Color.FromArgb((int) value);
        }
    }
}
