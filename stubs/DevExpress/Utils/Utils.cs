// Stand-in for DevExpress.Utils: the three-state option, value formats and the appearance (colours, font) that editors
// and tree lists take from the code.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    /// <summary>
    /// How a value is turned into text: a .NET format string for numbers and dates, or a composite format ("{0:#}")
    /// for a custom format.
    /// </summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }

        public string FormatString { get; set; } = "";

        public string GetDisplayText(object value)
        {
            if (value == null)
            {
                return "";
            }

            if (string.IsNullOrEmpty(FormatString) || FormatType == FormatType.None)
            {
                return Convert.ToString(value);
            }

            return FormatString.Contains("{") ? string.Format(FormatString, value)
                : value is IFormattable formattable ? formattable.ToString(FormatString, null) : Convert.ToString(value);
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }

        public bool UseBackColor { get; set; }

        public bool UseForeColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Font Font { get; set; }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}
