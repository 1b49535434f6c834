/*
 * Marks one date of a calendar as a holiday; the calendar reaches its holidays through the
 * Cal-Prazdniki link.
 */
using System;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A holiday of a calendar.
    /// </summary>
    public sealed class PrazdnikXPO : XPObject
    {
        private DateTime date;
        private CalendarXPO calendar;

        public PrazdnikXPO(Session session) : base(session) { }

        public DateTime Date
        {
            get { return date; }
            set { SetPropertyValue(nameof(Date), ref date, value); }
        }

        /// <summary>
        /// Setting Calendar adds the holiday to that calendar's collection, and setting it to null
        /// removes it; XPO keeps both sides in step.
        /// </summary>
        [Association("Cal-Prazdniki")]
        public CalendarXPO Calendar
        {
            get { return calendar; }
            set { SetPropertyValue(nameof(Calendar), ref calendar, value); }
        }
    }
}
