// Stand-in for DevExpress.Utils.Design: the type converters of the property grid, on the framework's own.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils.Design
{
    public class BooleanTypeConverter : BooleanConverter
    {
    }

    public class ContentAlignmentTypeConverter : EnumConverter
    {
        public ContentAlignmentTypeConverter()
            : base(typeof(ContentAlignment))
        {
        }
    }

    public class FontTypeConverter : FontConverter
    {
    }
}
