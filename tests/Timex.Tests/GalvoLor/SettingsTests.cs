/*
 * Covers controller-wide settings, each test on its own started controller. It sets and reads the
 * clock and the push-control flag, runs the NAND check and ClearAll, and changes the descriptor
 * and the IP address. The last two are read back after the controller restarts.
 */
using System;
using System.Net;
using GalvoLorController;
using TallaRen.GalvoLor.Data;
using Xunit;
using TimeZone = TallaRen.GalvoLor.Data.TimeZone;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// Clock, push control, NAND check and clearing everything.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void TheClockAndPushControlAreSetAndRead()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                var time = new DateTime(2030, 2, 3, 4, 5, 6, 500);
                sdk.SetTime(time);
                Assert.InRange(sdk.GetTime(), time.AddSeconds(0.5), time.AddSeconds(2.5));

                // Push control is off on a fresh controller.
                Assert.False(sdk.ReadPushControl());
                sdk.SetPushControl(true);
                Assert.True(sdk.ReadPushControl());
            }
        }

        [Fact]
        public void NandCheckPassesAndClearAllEmptiesTablesAndLog()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                // One record goes into each of several tables and one event into the log before
                // ClearAll, so each count below shows that store was emptied.
                sdk.AddTimeZone(new TimeZone { Number = 1 });
                sdk.AddHolidays(new Holidays(new[] { new DateTime(2030, 1, 1) }));
                sdk.StoreReaderIndicator(new ReaderIndicatorConfig(), Event.EEventType.AccessGranted);
                sdk.ActionDoor(1, EDoorCommand.Open);
                Assert.True(sdk.CheckNand());

                sdk.ClearAll();
                Assert.Equal(0, sdk.ReadTimeZoneCount());
                Assert.Empty(sdk.ReadHolidays());
                Assert.Equal(0, sdk.ReaderIndicatorsCount());
                Assert.Equal(0, sdk.ReadEventCount());
            }
        }
    }

    /// <summary>
    /// A new descriptor, which takes effect by restart.
    /// </summary>
    public class DescriptorTests
    {
        [Fact]
        public void ADescriptorIsReadAndANewOneRunsAfterTheRestart()
        {
            using (var controller = Controllers.Start(new ControllerSettings { Number = 3 }))
            {
                var sdk = Controllers.Connect(controller);
                var descriptor = sdk.GetDescriptor();
                // A fresh controller reports the number it was started with, the loopback address
                // and port it listens on, zero reboots and encryption off.
                Assert.Equal((3u, IPAddress.Loopback, (ushort) controller.Port, 0, false),
                    (descriptor.Number, descriptor.IP, descriptor.Port, descriptor.RebootsNumber, descriptor.IsCryptOn));

                var changed = descriptor.Copy();
                // Only editable fields are changed, because EqualsEditableProperties below
                // compares just those; RebootsNumber is expected to differ.
                changed.Number = 8;
                changed.PushStatusInterval = 30;
                changed.ServerIP = IPAddress.Parse("127.0.0.9");
                changed.ServerPort = 4100;
                sdk.SetDescriptor(changed);

                var read = sdk.GetDescriptor();
                Assert.True(read.EqualsEditableProperties(changed));
                // One reboot, with StartDevice as the newest event, shows that the controller
                // restarted to apply the descriptor.
                Assert.Equal(1, read.RebootsNumber);
                Assert.Equal((byte) Event.EEventType.StartDevice, sdk.ReadEvent(-1).EventParam);
            }
        }
    }

    /// <summary>
    /// A new controller address, which takes effect by restart.
    /// </summary>
    public class IPAddressTests
    {
        [Fact]
        public void AfterTheRestartTheControllerAnswersOnItsNewAddress()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                sdk.SetIPAddress(IPAddress.Parse("127.0.0.2"));

                // After the address change the Sdk must be pointed at the new address, or its next
                // request goes to the old one.
                sdk.ConnectionProperties.Ip = "127.0.0.2";
                Assert.Equal(IPAddress.Parse("127.0.0.2"), sdk.GetDescriptor().IP);
            }
        }
    }
}
