/*
 * Moves one working day of a calendar from the Otkuda date to the Kuda date. The calendar lists
 * its swaps through the Cal-Perenosi link.
 */
using System;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A day swap of a calendar: the working day Otkuda moves to Kuda.
    /// </summary>
    public sealed class PerenosDnyaXPO : XPObject
    {
        private DateTime otkuda;
        private DateTime kuda;
        private CalendarXPO calendar;

        public PerenosDnyaXPO(Session session) : base(session) { }

        public DateTime Otkuda
        {
            get { return otkuda; }
            set { SetPropertyValue(nameof(Otkuda), ref otkuda, value); }
        }

        public DateTime Kuda
        {
            get { return kuda; }
            set { SetPropertyValue(nameof(Kuda), ref kuda, value); }
        }

        /// <summary>
        /// Setting Calendar also adds the swap to that calendar's collection of the same
        /// association name, and setting it to null takes the swap out again.
        /// </summary>
        [Association("Cal-Perenosi")]
        public CalendarXPO Calendar
        {
            get { return calendar; }
            set { SetPropertyValue(nameof(Calendar), ref calendar, value); }
        }
    }
}
