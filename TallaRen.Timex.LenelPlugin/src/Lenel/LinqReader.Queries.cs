using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
    internal sealed partial class LinqReader
    {
        /// <summary>
        /// The events of the known types (EventTypeIdents) with an employee at the given registration
        /// points ("PANELID_READERID") from the time on (UTC), oldest first, at most topCount.
        /// </summary>
        private static IEnumerable<EventInfo> GetEvents(DataClasses1DataContext dataContext, int topCount, DateTime time, IEnumerable<string> pointsIntegrationId)
        {
            var points = pointsIntegrationId.ToList();
            return (from item in KnownEvents(dataContext)
                    where item.Event.EMPID != 0 && item.Event.EVENT_TIME_UTC >= time && points.Contains(item.Event.MACHINE + "_" + item.Event.DEVID)
                    orderby item.Event.EVENT_TIME_UTC
                    select item).Take(topCount);
        }

        /// <summary>
        /// The events of the known types with the given ids ("MACHINE_SERIALNUM").
        /// </summary>
        private static IEnumerable<EventInfo> GetEvents(DataClasses1DataContext dataContext, IEnumerable<string> eventIds)
        {
            var ids = eventIds.ToList();
            return KnownEvents(dataContext).Where(item => ids.Contains(item.Event.MACHINE + "_" + item.Event.SERIALNUM));
        }

        private static IQueryable<EventInfo> KnownEvents(DataClasses1DataContext dataContext)
        {
            var eventTypes = dataContext.EVENTTYPEs.Where(eventTypeE =>
                EventTypeIdents.Select(item => item.Key).Contains(eventTypeE.EVTYPEID + "_" + eventTypeE.EVID));
            return from ev in dataContext.EVENTs
                join evType in eventTypes on new { EventType = ev.EVENTTYPE, EventId = ev.EVENTID }
                equals new { EventType = (short?)Convert.ToInt16(evType.EVTYPEID), EventId = (short?)Convert.ToInt16(evType.EVID) }
                select new EventInfo { Event = ev, Description = evType.EVDESCR };
        }

        /// <summary>
        /// A panel and the time zone of its clock.
        /// </summary>
        private sealed class PanelTimeZone
        {
            public short PANELID { get; set; }
            public TimeZoneInfo Info { get; set; }
        }

        /// <summary>
        /// Each panel's time zone: the Windows zone of its world time zone where this machine knows it,
        /// else a zone of the zone's GMT offset (minutes), without daylight saving.
        /// </summary>
        private static IEnumerable<PanelTimeZone> TimeZones(DataClasses1DataContext dataContext)
            => (from panel in dataContext.ACCESSPANEs
                    join zone in dataContext.WORLDTZs on panel.PANELTZ equals zone.WORLDTZID
                    select new { panel.PANELID, zone.WORLDTZID, zone.DISPLAYNAME, zone.GMTOFFSET, zone.WINDOWS_TZID }).ToList()
                .Select(row => new PanelTimeZone
                {
                    PANELID = row.PANELID,
                    Info = FindTimeZone(row.WINDOWS_TZID) ?? TimeZoneInfo.CreateCustomTimeZone("Lenel " + row.WORLDTZID,
                               TimeSpan.FromMinutes(row.GMTOFFSET.GetValueOrDefault()), row.DISPLAYNAME, row.DISPLAYNAME)
                });

        private static TimeZoneInfo FindTimeZone(string id)
        {
            try
            {
                return string.IsNullOrEmpty(id) ? null : TimeZoneInfo.FindSystemTimeZoneById(id);
            }
            catch (TimeZoneNotFoundException)
            {
                return null;
            }
            catch (InvalidTimeZoneException)
            {
                return null;
            }
        }
    }
}
