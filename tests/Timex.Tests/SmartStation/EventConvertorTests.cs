/*
 * Checks how the recorder's event kind and level pick a Timex event type, including the fallbacks
 * for unknown kinds and unreadable levels. Also checks that millisecond timestamps convert both
 * ways and that parsing does not depend on the thread's culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using TallaRen.SmartStationPlugin.Events;
using TallaRen.Timex.SDK.ExternalSystem;
using Xunit;

namespace Timex.Tests.SmartStation
{
    /// <summary>
    /// How the recorder's event kinds, levels and timestamps become Timex event types and times.
    /// </summary>
    public class EventConvertorTests
    {
        [Fact]
        public void KindAndLevelGiveTheEventTypeAndAnythingElseFallsBack()
        {
            // For "channelav", level 1 gives information, 2 gives warning and 4 gives error. Any
            // other level, such as 3, falls back to information.
            Assert.Equal(new[] { EEventType.InformationChanEvt, EEventType.WarningChanEvt, EEventType.ErrorChanEvt, EEventType.InformationChanEvt },
                new[] { 1, 2, 4, 3 }.Select(level => EventConvertor.ConvertKind("channelav", level)).ToArray());
            // "device" follows the same scheme with the device event types, and level 0 falls back
            // to information.
            Assert.Equal(new[] { EEventType.InformationDevCanEvent, EEventType.WarningDevCanEvent, EEventType.ErrorDevCanEvent, EEventType.InformationDevCanEvent },
                new[] { 1, 2, 4, 0 }.Select(level => EventConvertor.ConvertKind("device", level)).ToArray());
            // Kind matching is case-sensitive: "Device" is not "device", so it yields the generic
            // Error type.
            Assert.Equal(EEventType.Error, EventConvertor.ConvertKind("Device", 1));
            // Text that is not a number gives level 0.
            Assert.Equal((4, 0), (EventConvertor.ParseLevel("4"), EventConvertor.ParseLevel("high")));
        }

        [Fact]
        public void TimestampsAreMillisecondsSince1970Utc()
        {
            var time = new DateTime(2024, 3, 1, 12, 30, 15, 250, DateTimeKind.Utc);

            Assert.Equal("1709296215250", EventConvertor.ConvertToTimestamp(time));
            Assert.Equal(time, EventConvertor.ConvertFromTimestamp("1709296215250"));
            // A timestamp that cannot be parsed gives the epoch itself.
            Assert.Equal(new DateTime(1970, 1, 1), EventConvertor.ConvertFromTimestamp("yesterday"));

            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so a dot-separated fraction still
            // parses only if the parse ignores the thread culture. The 0.25 ms fraction is
            // dropped.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(time, EventConvertor.ConvertFromTimestamp("1709296215250.25"));
            }
            finally
            {
                // The culture is restored even on failure, so later tests on this thread keep
                // theirs.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
