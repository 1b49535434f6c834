/*
 * Marks one date of a calendar as a shortened pre-holiday day, linked to the calendar through
 * Cal-PredPrazdniki.
 */
using System;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A pre-holiday (shortened) day of a calendar.
    /// </summary>
    public sealed class PredPrazdnikXPO : XPObject
    {
        private DateTime date;
        private CalendarXPO calendar;

        public PredPrazdnikXPO(Session session) : base(session) { }

        public DateTime Date
        {
            get { return date; }
            set { SetPropertyValue(nameof(Date), ref date, value); }
        }

        /// <summary>
        /// Reference side of the link. Setting it places the day in that calendar's collection, and
        /// setting it to null drops the day from that collection.
        /// </summary>
        [Association("Cal-PredPrazdniki")]
        public CalendarXPO Calendar
        {
            get { return calendar; }
            set { SetPropertyValue(nameof(Calendar), ref calendar, value); }
        }
    }
}
