/*
 * Pairs an event type with the colour its events are drawn in.
 */
using System.Drawing;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.Convertors;

namespace TallaRen.Timex.Shared.XPO.Events
{
    /// <summary>
    /// How the events of a type are shown: their colour.
    /// </summary>
    public class EventViewSettingsXPO : XPObject
    {
        private EventTypeXPO eventType;
        private Color color;

        public EventViewSettingsXPO(Session session) : base(session) { }

        public EventTypeXPO EventType
        {
            get { return eventType; }
            set { SetPropertyValue(nameof(EventType), ref eventType, value); }
        }

        /// <summary>
        /// A Color has no column type of its own, so ColorValueConverter turns it into a storable
        /// value on save and back into a Color on load.
        /// </summary>
        [ValueConverter(typeof(ColorValueConverter))]
        public Color Color
        {
            get { return color; }
            set { SetPropertyValue(nameof(Color), ref color, value); }
        }
    }
}
