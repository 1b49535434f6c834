using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
    /// <summary>
    /// A type of event that monitoring shows, filters and colours; ID is the type's description.
    /// </summary>
    public sealed class EventTypeXPO : XPObject
    {
        /// <summary>
        /// Every event type the model declares: each event class with one of its SDKEventType attributes.
        /// </summary>
        public static readonly List<Tuple<Type, SDKEventTypeAttribute>> ListRealtimeEvents =
            typeof(Event1XPO).Assembly.GetTypes()
                .Where(type => typeof(Event1XPO).IsAssignableFrom(type) && !type.IsAbstract)
                .SelectMany(type => type.GetCustomAttributes(typeof(SDKEventTypeAttribute), false).Cast<SDKEventTypeAttribute>()
                    .Select(attribute => Tuple.Create(type, attribute)))
                .ToList();

        private string id;

        public EventTypeXPO(Session session) : base(session) { }

        public string ID
        {
            get { return id; }
            set { SetPropertyValue(nameof(ID), ref id, value); }
        }
    }
}
