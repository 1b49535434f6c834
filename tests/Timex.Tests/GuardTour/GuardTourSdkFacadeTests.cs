/*
 * Exercises GuardTourSdkFacade against readers obtained from WwusbClass.Reader by connection key.
 * The tests plug and unplug these readers by setting Attached, then inspect them for what the
 * facade wrote. WwusbClass.Reader gives back the same reader for a key on each call, so every test
 * sets the attachment of the readers it depends on. Attach resets a reader's records, terminal
 * number and distributor. Facade builds a facade over the chosen generations and polls once, so
 * each command test starts connected. The last test covers the Model58 settings' JSON defaults and
 * change notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Newtonsoft.Json;
using TallaRen.Timex.GuardTourDevicePlugin.Common;
using TallaRen.Timex.GuardTourDevicePlugin.GuardTourModel58.Elements;
using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using TallaRen.Timex.Shared.CommonClasses;
using WMWEBUSBLib;
using Xunit;

namespace Timex.Tests.GuardTour
{
    /// <summary>
    /// The guard-tour plugin's device access (GuardTourSdkFacade over the shared GuardTourSdk), on the stand-in
    /// USB component's readers. The tests' installation has the distributor "DIST" (GuardTour/App.config).
    /// </summary>
    [Collection("GuardTourReaders")]
    public class GuardTourSdkFacadeTests
    {
        /// <summary>
        /// Connection keys of the four readers passed to WwusbClass.Reader; Dock is the docking
        /// station.
        /// </summary>
        private const int V4 = 200402, V5 = 2002, V8 = 200404, Dock = 200403;

        /// <summary>
        /// Plugs in the reader of that connection type with that terminal number and the tests' distributor.
        /// </summary>
        private static SimulatedReader Attach(int type, string termno)
        {
            var reader = WwusbClass.Reader(type);
            reader.Attached = true;
            // Clears records a previous test may have left on the same reader.
            reader.Records.Clear();
            reader.Termno = termno;
            // V8 readers hold the distributor under V8Distributor; every other type holds it under
            // V4Distributor.
            reader.Parameters[(int)(type == V8 ? EGuardTourDeviceCommand.V8Distributor : EGuardTourDeviceCommand.V4Distributor)] = "DIST";
            return reader;
        }

        private static void Detach(params int[] types)
        {
            foreach (var type in types)
                WwusbClass.Reader(type).Attached = false;
        }

        /// <summary>
        /// A facade over the given reader generations, after a poll of the attached readers.
        /// </summary>
        private static GuardTourSdkFacade Facade(params EConnectionType[] types)
        {
            var facade = new GuardTourSdkFacade(types, 16);
            // Polls now and throws UsbConnectionException if no reader of these generations is
            // connected.
            facade.ThrowIfNotConnectedWithInfoUpdate();
            return facade;
        }

        [Fact]
        public void ThePollFindsTheAttachedReadersAndCommandsGoToTheFirstPreferred()
        {
            // Detaching the other two keeps them from answering the poll.
            Detach(V5, Dock);
            Attach(V4, "00000007");
            Attach(V8, "00000042");
            // V8 is listed first, so commands that take no terminal number go to the V8 reader.
            using (var facade = new GuardTourSdkFacade(new[] { EConnectionType.V8, EConnectionType.V4 }, 16))
            {
                // The first poll runs as the shared sdk is created, then every 15 s.
                Assert.True(SpinWait.SpinUntil(() => facade.IsConnected("7") && facade.IsConnected("42"), TimeSpan.FromSeconds(20)));
                // No V5 reader is attached, so terminal 5 is not connected.
                Assert.False(facade.IsConnected("5"));
                // GetId reads the V8 reader's terminal 00000042 as 42, with the leading zeros
                // dropped just as IsConnected expects.
                Assert.Equal(42, facade.GetId());
            }
        }

        [Fact]
        public void AReaderThatIsNotAttachedIsReported()
        {
            Detach(V4, V5, V8, Dock);
            using (var facade = new GuardTourSdkFacade(new[] { EConnectionType.V5 }, 16))
            {
                var error = Assert.Throws<UsbConnectionException>(() => facade.ThrowIfNotConnectedWithInfoUpdate());
                // The message comes from the ConnectFailed resource, and the next line requires
                // that resource to be non-empty.
                Assert.Equal(ResManager.ConnectFailed, error.Message);
                Assert.NotEmpty(error.Message);
                // Without a connected reader, GetId also throws.
                Assert.Throws<UsbConnectionException>(() => facade.GetId());

                // Unplugged after the poll saw it: the command finds no reader and is refused.
                Attach(V5, "00000005");
                // This poll does see the V5 reader, so the refusal below comes from the unplug
                // alone.
                facade.ThrowIfNotConnectedWithInfoUpdate();
                Detach(V5);
                Assert.Throws<UsbConnectionException>(() => facade.EraseRecords("5"));
            }
        }

        [Fact]
        public void AReaderOfAnotherDistributorIsRefused()
        {
            var reader = Attach(V4, "00000007");
            // The reader gets another distributor and no stored mode, so any mode write would show
            // up as a new key.
            reader.Parameters[(int)EGuardTourDeviceCommand.V4Distributor] = "OTHER";
            reader.Parameters.Remove((int)EGuardTourDeviceCommand.V4Mode);
            using (var facade = Facade(EConnectionType.V4))
            {
                // A reader of another distributor still counts as connected; only its commands are
                // refused.
                Assert.True(facade.IsConnected("7"));
                Assert.Throws<UsbConnectionException>(() => facade.GetId());
                Assert.Throws<UsbConnectionException>(() => facade.SetMode("7", EGuardTourDeviceMode.WithShiftsControl));
                // The refused SetMode wrote nothing to the reader.
                Assert.False(reader.Parameters.ContainsKey((int)EGuardTourDeviceCommand.V4Mode));
            }
        }

        [Fact]
        public void RecordsAreDownloaded()
        {
            // A V5 record is a tag and a timestamp made of year, month, day, hour, minute and
            // second digits.
            Attach(V5, "00000005").Records.Add("12AB34,20230615101500");
            using (var facade = Facade(EConnectionType.V5))
            {
                var record = Assert.Single(facade.GetRecords("5"));
                Assert.Equal("12AB34", record.Tag);
                Assert.Equal(new DateTime(2023, 6, 15, 10, 15, 0), record.Time);
                // No reader has terminal 6, so the download is refused.
                Assert.Throws<UsbConnectionException>(() => facade.GetRecords("6"));
            }
        }

        [Fact]
        public void RecordsAreErased()
        {
            var reader = Attach(V4, "00000007");
            // This V4 record has three comma-separated fields, where the V5 record above has two.
            reader.Records.Add("A,01,20240101000000");
            using (var facade = Facade(EConnectionType.V4))
            {
                facade.EraseRecords("7");
                Assert.Empty(reader.Records);
            }
        }

        [Fact]
        public void TheClockIsSet()
        {
            var reader = Attach(V8, "00000042");
            var time = DateTime.Now.AddDays(-3);
            using (var facade = Facade(EConnectionType.V8))
            {
                facade.SetDateTime("42", time);
                // Allows the stored clock to be up to one second earlier or two seconds later than
                // the requested time.
                Assert.InRange((reader.Clock - time).TotalSeconds, -1, 2);
            }
        }

        [Fact]
        public void TheIdIsSetOnTheFirstGenerationAndFoundByTheNextPoll()
        {
            // With V8 unplugged, the V4 reader is the only one connected.
            Detach(V8);
            var reader = Attach(V4, "00000007");
            using (var facade = Facade(EConnectionType.V4, EConnectionType.V8))
            {
                // SetId writes the number as an 8-digit zero-padded terminal number, so 1234
                // becomes 00001234.
                facade.SetId(1234);
                Assert.Equal("00001234", reader.Termno);
                // A new poll is needed before the facade knows the reader by its new id.
                facade.ThrowIfNotConnectedWithInfoUpdate();
                Assert.True(facade.IsConnected("1234"));
                Assert.False(facade.IsConnected("7"));
            }
        }

        [Fact]
        public void TheModeOfTheModel58SettingsIsSent()
        {
            var reader = Attach(V4, "00000007");
            using (var facade = Facade(EConnectionType.V4))
            {
                // The default mode of GuardTour58Properties, which the last test shows is
                // Automatic, is stored as "1".
                facade.SetMode("7", new GuardTour58Properties().DeviceMode);
                Assert.Equal("1", reader.Parameters[(int)EGuardTourDeviceCommand.V4Mode]);
            }
        }

        [Fact]
        public void GuardsAreLoaded()
        {
            var reader = Attach(V8, "00000042");
            using (var facade = Facade(EConnectionType.V8))
            {
                facade.SetGuards("42", new List<string> { "00000011", "00000022" });
                // Guard numbers arrive in the order given.
                Assert.Equal(new[] { "00000011", "00000022" }, reader.Guards);
            }
        }

        [Fact]
        public void APatrolIsStartedAndClosed()
        {
            var reader = Attach(V4, "00000007");
            var state = (int)EGuardTourDeviceCommand.V4PatrolState;
            using (var facade = Facade(EConnectionType.V4))
            {
                facade.StartPatrol("7", "00000042");
                // Starting a patrol writes 0 and the guard number to the patrol-state parameter;
                // closing it replaces that value with 1.
                Assert.Equal("0,00000042", reader.Parameters[state]);
                facade.ClosePatrol("7");
                Assert.Equal("1", reader.Parameters[state]);
            }
        }

        [Fact]
        public void TheFlashlightTimeoutOfTheModel58SettingsIsSent()
        {
            var reader = Attach(V8, "00000042");
            using (var facade = Facade(EConnectionType.V8))
            {
                facade.SetFlashlightTimeout("42", new GuardTour58Properties().FlashlightTimeout);
                // The default 20-second timeout is sent as the whole seconds "20", under
                // V4FlashlightTimeout even on a V8 reader.
                Assert.Equal("20", reader.Parameters[(int)EGuardTourDeviceCommand.V4FlashlightTimeout]);
            }
        }

        [Fact]
        public void ACardIsReadAtTheDockingStation()
        {
            // The docking station has an empty terminal number and a card number in Situs.
            Attach(Dock, string.Empty).Situs = "5A00C3D2E1";
            using (var facade = Facade(EConnectionType.DockStation))
            {
                // An empty terminal number counts as terminal 0.
                Assert.True(facade.IsConnected("0"));
                var connection = facade.GetConnection();
                // The connection's first item is disposed after the read; its second item is what
                // GetCard needs.
                using (connection.Item1)
                {
                    Assert.Equal("5A00C3D2E1", facade.GetCard(connection.Item2));
                }
            }
        }

        [Fact]
        public void Model58SettingsGoToAndFromJson()
        {
            var settings = new GuardTour58Properties { DeviceMode = EGuardTourDeviceMode.WithShiftsControl, Id = "42", FlashlightTimeout = TimeSpan.FromSeconds(45) };
            var loaded = JsonConvert.DeserializeObject<GuardTour58Properties>(JsonConvert.SerializeObject(settings));
            Assert.Equal(EGuardTourDeviceMode.WithShiftsControl, loaded.DeviceMode);
            Assert.Equal("42", loaded.Id);
            Assert.Equal(TimeSpan.FromSeconds(45), loaded.FlashlightTimeout);

            // Empty JSON gives the defaults: Automatic mode and a 20-second flashlight timeout.
            var defaults = JsonConvert.DeserializeObject<GuardTour58Properties>("{}");
            Assert.Equal(EGuardTourDeviceMode.Automatic, defaults.DeviceMode);
            Assert.Equal(TimeSpan.FromSeconds(20), defaults.FlashlightTimeout);

            var changed = new List<string>();
            defaults.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            defaults.Id = "7";
            // Setting the same value again raises no event, so only one Id notification is
            // recorded.
            defaults.Id = "7";
            defaults.DeviceMode = EGuardTourDeviceMode.WithShiftsControl;
            Assert.Equal(new[] { "Id", "DeviceMode" }, changed);
        }
    }
}
