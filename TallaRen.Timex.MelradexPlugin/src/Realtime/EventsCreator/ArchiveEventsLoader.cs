using System.Collections.Generic;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Data;

namespace TallaRen.Timex.MelradexPlugin.Realtime.EventsCreator
{
    /// <summary>
    /// Reads the controller's event log after the last event collected up to its last event, one
    /// event a request; an event the log no longer holds comes as null.
    /// </summary>
    internal sealed class ArchiveEventsLoader
    {
        private readonly IGalvoLor galvoLor;
        private readonly int lastLoadedNumber;
        private readonly int lastNumber;

        public ArchiveEventsLoader(IGalvoLor galvoLor, int lastLoadedNumber, int lastNumber)
        {
            this.galvoLor = galvoLor;
            this.lastLoadedNumber = lastLoadedNumber;
            this.lastNumber = lastNumber;
        }

        /// <summary>
        /// A last event older than the last one collected means the controller numbers its log anew,
        /// so it is read from its first event.
        /// </summary>
        public IEnumerable<Event> GetEvents()
        {
            for (var number = (lastLoadedNumber <= lastNumber ? lastLoadedNumber : 0) + 1; number <= lastNumber; number++)
            {
                yield return galvoLor.ReadEvent(number);
            }
        }
    }
}
