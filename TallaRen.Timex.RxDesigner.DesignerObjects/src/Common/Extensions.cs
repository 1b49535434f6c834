/*
 * Clamps a float into a range and turns a ContentAlignment into TextRenderer flags or a report
 * TextAlignment, both by reading the name of the enum member.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace TallaRen.Timex.RxDesigner.Common
{
    public static class Extensions
    {
        public static float InRange(this float value, float min, float max)
        {
            // Raises to min and then lowers to max: 5 in [0, 3] gives 3 and -1 gives 0; if min is
            // above max the result is max.
            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// The TextRenderer flags that place text as the alignment says.
        /// </summary>
        public static TextFormatFlags ConvertToTextFlags(this ContentAlignment alignment)
        {
            string name = alignment.ToString();
            // Starts from left and top and adds only what the two halves of the name ask for:
            // MiddleCenter adds VerticalCenter and HorizontalCenter, while TopLeft keeps Left |
            // Top.
            var flags = TextFormatFlags.Left | TextFormatFlags.Top;
            if (name.EndsWith("Center"))
                flags |= TextFormatFlags.HorizontalCenter;
            else if (name.EndsWith("Right"))
                flags |= TextFormatFlags.Right;
            if (name.StartsWith("Middle"))
                flags |= TextFormatFlags.VerticalCenter;
            else if (name.StartsWith("Bottom"))
                flags |= TextFormatFlags.Bottom;
            return flags;
        }

        /// <summary>
        /// The report alignment of the same name.
        /// </summary>
        public static TextAlignment ToTextAlignment(this ContentAlignment alignment)
        {
            // Parses by name, so every ContentAlignment member needs a TextAlignment member of the
            // same name, such as TopLeft; a name that is missing makes Enum.Parse throw.
            return (TextAlignment)Enum.Parse(typeof(TextAlignment), alignment.ToString());
        }
    }
}
