/*
 * Copies the recorder's event log into the store. The method finds the recorder's system object
 * and reads from the latest TimeUTC among its stored events. Each entry read through the proxy is
 * converted with EventConvertor and added as one ExternalSystemEventXPO to the same unit of work,
 * which a single commit saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.SmartStationPlugin.Common;
using TallaRen.SmartStationPlugin.Events;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem.Events;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.SmartStationPlugin.Elements
{
    /// <summary>
    /// The recorder's event log, stored as events of the recorder's system object. Collection
    /// goes on after the newest event stored for it, a page at a time, up to timeLoadTo.
    /// </summary>
    internal partial class DvrElement : ICollectEvents
    {
        private const int EventsBatchSize = 100;

        public IEnumerable<Event> GetEvents(IElementContainer elementContainer, DateTime timeLoadTo, TimeZoneInfo pluginTimeZone, ILifetimeInfo lifetimeInfo)
        {
            using (var uow = new TimexUnitOfWork())
            {
                var source = uow.FindObject<ExternalSystemObjectXPO>(new BinaryOperator("ID", elementContainer.Id));
                // With no stored events yet, reading starts at EventConvertor.StartUnixEpoch.
                var fromTime = new XPCollection<ExternalSystemEventXPO>(uow, new BinaryOperator("Source", source))
                    .Select(item => item.TimeUTC).DefaultIfEmpty(EventConvertor.StartUnixEpoch).Max();
                // The cast needs DvrProxy to be a SmartStationXmlProxy, else it throws
                // InvalidCastException. TakeWhile stops at the first entry later than timeLoadTo,
                // so entries after it are not taken.
                foreach (var evnt in ((SmartStationXmlProxy)DvrProxy).BatchIterate(fromTime, EventsBatchSize)
                    .Select(item => new { item, time = EventConvertor.ConvertFromTimestamp(item.Timestamp) })
                    .TakeWhile(item => item.time <= timeLoadTo))
                {
                    new ExternalSystemEventXPO(uow)
                    {
                        Source = source,
                        TimeUTC = evnt.time,
                        Type = EventConvertor.ConvertKind(evnt.item.Kind, EventConvertor.ParseLevel(evnt.item.Level)),
                        ID = evnt.item.Channel,
                        Description = evnt.item.Text,
                    };
                }
                // Entries reach the store only through this commit, so an exception before it
                // saves none. The empty return hands no events to the caller; they exist only in
                // the store.
                uow.CommitChanges();
            }
            return Enumerable.Empty<Event>();
        }
    }
}
