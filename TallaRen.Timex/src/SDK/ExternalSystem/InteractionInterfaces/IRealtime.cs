using System;
using System.Collections.Generic;
using TallaRen.Timex.SDK.ExternalSystem.Events;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element that the host polls for events as they happen. Plugins that store events
    /// themselves return none.
    /// </summary>
    public interface IRealtime
    {
        IEnumerable<Event> GetRealtimeEvents(IElementContainer elementContainer, TimeZoneInfo pluginTimeZone, ICanceler canceler);
    }
}
