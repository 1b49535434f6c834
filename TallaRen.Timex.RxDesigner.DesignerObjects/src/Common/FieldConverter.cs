using System;
using System.ComponentModel;
using System.Globalization;

namespace TallaRen.Timex.RxDesigner.Common
{
    /// <summary>
    /// Shows a field path of T by its display names; the path is chosen with the field editor, not typed.
    /// </summary>
    public class FieldConverter<T> : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && (value == null || value is string))
                return Helpers.GetFullDisplayName(typeof(T), (string)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
