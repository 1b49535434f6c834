using System;
using System.Collections.Generic;
using TallaRen.Timex.SDK.ExternalSystem.Events;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element whose stored events the host collects up to a time. Plugins that store events
    /// themselves return none.
    /// </summary>
    public interface ICollectEvents
    {
        IEnumerable<Event> GetEvents(IElementContainer elementContainer, DateTime timeLoadTo, TimeZoneInfo pluginTimeZone, ILifetimeInfo lifetimeInfo);
    }
}
