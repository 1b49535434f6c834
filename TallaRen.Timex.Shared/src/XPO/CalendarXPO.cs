/*
 * Holds a calendar's day lists as three aggregated XPO collections, Prazdniki, PredPrazdniki and
 * Perenosi, and answers date lookups over them. The Add and Remove methods first ask the matching
 * Is method, so a day added through them appears at most once in Prazdniki or PredPrazdniki.
 * Checks on those two lists ignore time of day. Each Perenosi entry pairs an Otkuda day with a
 * Kuda day, and GetPerenos maps a day to its partner in either direction.
 */
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using DevExpress.Xpo;
using System;
using System.Linq;

namespace TallaRen.Timex.Shared.XPO
{
    [DXDisplayName(typeof(CalendarXPO), "Timex", "Calendar")]
    [SDKClass(FriendlyName = "Сalendar", FriendlyNameInPlural = "Calendars", Property = PropertyGenerator.GetAllProperty)]
    public sealed class CalendarXPO : XPObject
    {
        #region Constructors

        public CalendarXPO(Session session) : base(session) { }

        #endregion

        #region Properties

        /// <summary>
        /// Aggregated makes XPO treat these entries as owned, so they are deleted along with the
        /// calendar; the two collections below work the same way.
        /// </summary>
        [Audit(AuditAttribute.EChangedValuesBehavior.Display), Association("Cal-Perenosi"), Aggregated, DXDisplayName(typeof(CalendarXPO), "Timex", "Perenosi"), SDKProperty(FriendlyName = "TransfersDays")]
        public XPCollection<PerenosDnyaXPO> Perenosi { get { return GetCollection<PerenosDnyaXPO>(nameof(Perenosi)); } }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display), Association("Cal-Prazdniki"), Aggregated, DXDisplayName(typeof(CalendarXPO), "Timex", "Prazdniki"), SDKProperty(FriendlyName = "Holidays")]
        public XPCollection<PrazdnikXPO> Prazdniki { get { return GetCollection<PrazdnikXPO>(nameof(Prazdniki)); } }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display), Association("Cal-PredPrazdniki"), Aggregated, DXDisplayName(typeof(CalendarXPO), "Timex", "PredPrazdniki"), SDKProperty(FriendlyName = "PreHolidays")]
        public XPCollection<PredPrazdnikXPO> PredPrazdniki { get { return GetCollection<PredPrazdnikXPO>(nameof(PredPrazdniki)); } }
        #endregion

        #region Public Methods

        public void AddPrazdnik(DateTime time)
        {
            if (!IsPrazdnik(time))
            {
                // Only the day part is stored, so adding 09:00 and then 18:00 of the same day
                // leaves one entry.
                Prazdniki.Add(new PrazdnikXPO(Session) { Date = time.Date });
            }
        }
        public void AddPredPrazdnik(DateTime time)
        {
            if (!IsPredPrazdnik(time))
            {
                PredPrazdniki.Add(new PredPrazdnikXPO(Session) { Date = time.Date });
            }
        }
        public DateTime GetPerenos(DateTime date)
        {
            if (IsPerenos(date))
            {
                // An Otkuda match wins when a day is both an Otkuda and a Kuda. Single needs
                // exactly one matching entry and throws if two entries share that day. Stored
                // Otkuda and Kuda values are compared to date.Date as they are, so they match only
                // if stored at midnight.
                return IsPerenosBegin(date) ? Perenosi.Single(pere => pere.Otkuda == date.Date).Kuda : Perenosi.Single(pere => pere.Kuda == date.Date).Otkuda;
            }

            // A day with no pairing comes back unchanged, time of day included, while a mapped day
            // comes back as the stored partner value.
            return date;
        }
        private bool IsPerenosBegin(DateTime date)
        {
            return Perenosi.Any(pere => pere.Otkuda == date.Date);
        }
        private bool IsPerenosEnd(DateTime date)
        {
            return Perenosi.Any(pere => pere.Kuda == date.Date);
        }
        public bool IsPerenos(DateTime date)
        {
            return IsPerenosBegin(date) || IsPerenosEnd(date);
        }
        public bool IsPrazdnik(DateTime time)
        {
            return Prazdniki.Any(day => day.Date.Date == time.Date.Date);
        }
        public bool IsPredPrazdnik(DateTime time)
        {
            return PredPrazdniki.Any(day => day.Date.Date == time.Date.Date);
        }
        public void RemovePrazdnik(DateTime time)
        {
            if (IsPrazdnik(time))
            {
                // The IsPrazdnik guard keeps Single from throwing when nothing matches; the same
                // guard protects RemovePredPrazdnik below.
                Prazdniki.Remove(Prazdniki.Single(pr => pr.Date.Date == time.Date));
            }
        }
        public void RemovePredPrazdnik(DateTime time)
        {
            if (IsPredPrazdnik(time))
            {
                PredPrazdniki.Remove(PredPrazdniki.Single(pr => pr.Date.Date == time.Date));
            }
        }

        #endregion
    }
}
