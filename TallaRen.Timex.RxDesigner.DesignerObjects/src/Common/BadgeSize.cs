using System.Drawing;

namespace TallaRen.Timex.RxDesigner.Common
{
    public static class BadgeSize
    {
        /// <summary>
        /// The largest badge, in badge units (hundredths of an inch, as in reports): an A4 sheet.
        /// </summary>
        public static readonly SizeF MaxSize = new SizeF(827, 1169);
    }
}
