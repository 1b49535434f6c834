/*
 * Resets an events template's filter so that every stored event type is shown. It gives the
 * template a filter if it has none, deletes that filter's existing event filters, then adds one
 * showing entry per event type, all in the given unit of work.
 */
using DevExpress.Xpo;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.Monitoring.Templates;

namespace TallaRen.Timex.Common.Monitoring.Templates
{
    public static class EventsTemplateController
    {
        /// <summary>
        /// Gives the template the default events filter: every stored event type shown.
        /// </summary>
        public static void SetDefaultEventsFilter(TimexUnitOfWork uow, EventsTemplateXPO template)
        {
            if (template.Filter == null)
            {
                template.Filter = new FilterControlXPO(uow);
            }

            // Clearing the old entries first means that applying the default again leaves one
            // entry per event type, not duplicates.
            foreach (var eventFilter in new XPCollection<EventFilterXPO>(uow, new DevExpress.Data.Filtering.BinaryOperator(nameof(EventFilterXPO.FilterControl), template.Filter)))
            {
                eventFilter.Delete();
            }

            foreach (var eventType in new XPCollection<EventTypeXPO>(uow))
            {
                template.Filter.EventFilters.Add(new EventFilterXPO(uow) { EventType = eventType, Show = true });
            }
        }
    }
}
