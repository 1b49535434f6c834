/*
 * Stores reader indications keyed by event type on a controller, reads them back, counts them and
 * clears them. It also shows that the SDK refuses event types not tied to a reader.
 */
using System;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Data;
using Xunit;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// Reader indications per event: store, load, count and clear.
    /// </summary>
    public class ReaderIndicatorTests
    {
        [Fact]
        public void IndicationsAreStoredLoadedAndClearedPerEvent()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                var granted = new ReaderIndicatorConfig
                {
                    [ReaderIndicatorType.GreenLed] = new ReaderIndicator(0b1010, 5, -1),
                    [ReaderIndicatorType.Buzzer] = new ReaderIndicator(0b1, 20, 2)
                };
                sdk.StoreReaderIndicator(granted, Event.EEventType.AccessGranted);
                // An empty config is still a stored record and counts toward the total of 2.
                sdk.StoreReaderIndicator(new ReaderIndicatorConfig(), Event.EEventType.AccessDeniedId);

                Assert.Equal(granted, sdk.LoadReaderIndicator(Event.EEventType.AccessGranted));
                Assert.Equal(new ReaderIndicatorConfig(), sdk.LoadReaderIndicator(Event.EEventType.AccessDeniedId));
                Assert.Equal(2, sdk.ReaderIndicatorsCount());

                sdk.ClearReaderIndicator(Event.EEventType.AccessGranted);
                Assert.Equal(1, sdk.ReaderIndicatorsCount());
                Assert.Equal(EErrors.NoSuchTableRecordOrTableDeactivated,
                    Assert.Throws<GalvoLorException>(() => sdk.LoadReaderIndicator(Event.EEventType.AccessGranted)).Error);

                sdk.ClearAllReaderIndicators();
                Assert.Equal(0, sdk.ReaderIndicatorsCount());
            }
        }

        [Fact]
        public void OnlyEventsAtAReaderTakeAnIndication()
        {
            var sdk = new Sdk();
            // No controller is started here. Assert.Throws<Exception> matches only the exact type
            // Exception, so a failed connection attempt would not satisfy it; the refusal must
            // come from the event-type check.
            Assert.Throws<Exception>(() => sdk.StoreReaderIndicator(new ReaderIndicatorConfig(), Event.EEventType.DoorOpened));
            Assert.Throws<Exception>(() => sdk.LoadReaderIndicator(Event.EEventType.RelayActivated));
        }
    }
}
