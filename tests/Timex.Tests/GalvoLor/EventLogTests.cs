/*
 * Walks the controller's event log from empty, through two command events, to cleared. It shows
 * that numbering starts at 1, that -1 reads the newest event, and that ReadEvent returns null for
 * a number with no event.
 */
using TallaRen.GalvoLor.Data;
using Xunit;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// The controller's event log: events by number, the last one, the last number, the count, clearing.
    /// </summary>
    public class EventLogTests
    {
        [Fact]
        public void EventsAreReadByNumberCountedAndCleared()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                // An empty log gives null for the newest event rather than an error.
                Assert.Null(sdk.ReadEvent(-1));
                Assert.Equal(0, sdk.ReadEventCount());

                sdk.ActionDoor(1, EDoorCommand.Open);
                sdk.ChangeRelayState(2, ERelayCommand.Active);
                Assert.Equal(2, sdk.ReadEventCount());
                Assert.Equal(2, sdk.ReadLastEventNumber());

                var first = sdk.ReadEvent(1);
                Assert.Equal((1, (byte) Event.EEventType.DoorOpenedByCommand, (byte) Event.EEventSource.Door, 1u),
                    (first.Number, first.EventParam, first.Source, first.ControllerNumber));
                var last = sdk.ReadEvent(-1L);
                Assert.Equal((2, (byte) Event.EEventType.RelayActivatedByCommand, (ushort) 2), (last.Number, last.EventParam, last.SourceNumber));
                // Number 3 was never written, so it reads as null rather than raising an error.
                Assert.Null(sdk.ReadEvent(3));

                sdk.ClearEvents();
                Assert.Equal(0, sdk.ReadEventCount());
                Assert.Null(sdk.ReadEvent(1));
                // Clearing empties the log without resetting the last event number, which stays 2.
                Assert.Equal(2, sdk.ReadLastEventNumber());
            }
        }
    }
}
