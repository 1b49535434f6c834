/*
 * Converts PointF to and from text for the property grid, and rebuilds a point from its edited X
 * and Y sub-properties. Text is split and joined with the culture's list separator, and the
 * current culture is used when none is given.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace TallaRen.Timex.RxDesigner.Common
{
    /// <summary>
    /// Shows a point as "x; y" (the culture's list separator) with X and Y editable.
    /// </summary>
    public class TypePointFConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string text))
                return base.ConvertFrom(context, culture, value);
            culture = culture ?? CultureInfo.CurrentCulture;
            // Splits only on the first character of the separator. With ";" as separator, "12; 40"
            // gives "12" and " 40", which are trimmed and parsed in the same culture; a part that
            // is not a number makes float.Parse throw.
            var parts = text.Split(culture.TextInfo.ListSeparator[0]).Select(part => float.Parse(part.Trim(), culture)).ToArray();
            // One value or three values are rejected, with the text as the exception message.
            if (parts.Length != 2)
                throw new ArgumentException(text);
            return new PointF(parts[0], parts[1]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || !(value is PointF point))
                return base.ConvertTo(context, culture, value, destinationType);
            culture = culture ?? CultureInfo.CurrentCulture;
            // Joins with the separator and a space, so ConvertFrom can read the output back in the
            // same culture.
            return point.X.ToString(culture) + culture.TextInfo.ListSeparator + " " + point.Y.ToString(culture);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // PointF is a value type, so an edit of X or Y builds a new point from both values;
            // the casts expect float entries under X and Y.
            return new PointF((float)propertyValues["X"], (float)propertyValues["Y"]);
        }
    }
}
