/*
 * Runs Element polling, RealtimeImport and EventsImportCommand against a server address that does
 * not answer. Each run is given a Canceler with a one- or two-second span, and each test expects
 * it to end between that span and 20 seconds, with the expected status or exception. The last test
 * checks only the SQL text that Notifier builds for change tracking.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using PluginHost;
using TallaRen.Timex.Common.Database;
using TallaRen.Timex.LenelPlugin.ExternalSystem;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel;
using TallaRen.Timex.SDK.ExternalSystem;
using Xunit;

namespace Timex.Tests.Lenel
{
    /// <summary>
    /// The realtime imports around their SQL Server connection, which is not here: a server that
    /// does not answer (127.0.0.1, port 1) stands for one that is down.
    /// </summary>
    [Collection("DataStore")]
    public sealed class RealtimeTests
    {
        private static readonly SqlConnectionProperties Unreachable = new SqlConnectionProperties("127.0.0.1,1", "sa", "secret", true, "AccessControl");

        [Fact]
        public void PollingMarksALostConnectionAndWaitsForTheNextPass()
        {
            var element = new Element("lenel-3", "Lenel", null, Unreachable);
            var watch = Stopwatch.StartNew();

            // The test expects polling to end with OperationCanceledException once the one-second
            // canceler runs out.
            Assert.Throws<OperationCanceledException>(() => element.GetRealtimeEvents(null, TimeZoneInfo.Utc, new Canceler(CancellationToken.None, TimeSpan.FromSeconds(1))));
            // The element's status records the failed connection, using the enum name
            // ConnectionFiled.
            Assert.Equal(EStatus.ConnectionFiled, element.Status);
            Assert.InRange(watch.Elapsed, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(20));
        }

        [Fact]
        public void ChangeTrackingWithoutItsServerStaysIdleAndEndsWhenCancelled()
        {
            var watch = Stopwatch.StartNew();

            // Connect Timeout=1 limits each connection attempt to one second. Start is expected to
            // return, without throwing, between one and 20 seconds.
            new RealtimeImport().Start(Unreachable.ConnectionString + ";Connect Timeout=1", "lenel-3", new ElementSettings(), new Canceler(CancellationToken.None, TimeSpan.FromSeconds(1)));

            Assert.InRange(watch.Elapsed, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(20));
        }

        [Fact]
        public void EventsImportWithoutItsServerGoesOnUntilCancelled()
        {
            var escaped = new List<object>();
            // Exceptions raised unhandled on other threads are collected, so that any coming from
            // the import can be detected.
            UnhandledExceptionEventHandler onUnhandled = (sender, e) => escaped.Add(e.ExceptionObject);
            AppDomain.CurrentDomain.UnhandledException += onUnhandled;
            var watch = Stopwatch.StartNew();

            Assert.Throws<OperationCanceledException>(() => new EventsImportCommand(Unreachable.ConnectionString + ";Connect Timeout=1", "lenel-3")
                .ImportRealtimeEvents(new ElementSettings(), new Canceler(CancellationToken.None, TimeSpan.FromSeconds(2))));

            // The handler is removed before the assertions so that it does not outlive this test.
            AppDomain.CurrentDomain.UnhandledException -= onUnhandled;
            Assert.InRange(watch.Elapsed, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(20));
            // No unhandled exception may mention EventsImportCommand.
            Assert.DoesNotContain(escaped, item => item.ToString().Contains(nameof(EventsImportCommand)));
        }

        [Fact]
        public void ChangesOfABadgeAreReportedAsChangesOfItsEmployee()
        {
            var notifier = new Notifier(new ElementSettings { CompanyFieldName = "LOCATION" });

            // 42 is the change version passed in; it appears as the second argument to
            // CHANGETABLE.
            var query = notifier.GetDataQuery(42);

            // A badge change is reported under the badge's EMPID, joined through BADGEKEY.
            Assert.Contains("convert(varchar, BADGE.EMPID) as ID FROM CHANGETABLE (CHANGES[dbo].[BADGE], 42) as change JOIN [dbo].[BADGE] on BADGE.BADGEKEY = change.BADGEKEY", query);
            // Changes to the company field's table LOCATION are not queried.
            Assert.DoesNotContain("CHANGES [dbo].[LOCATION]", query);
            // The notification query selects the LOCATION column from UDFEMP.
            Assert.Contains("[LOCATION] FROM[dbo].[UDFEMP];", notifier.GetNotificationQuery());
        }
    }
}
