/*
 * Drives the controller through PluginHost commands via Run and checks each effect by reading the
 * controller with the test's own Sdk. The constructor starts a controller on firmware 6000, adds
 * the two-door preset, then adds output 1 and input 5 as extra elements of the panel. One test
 * follows status, clock, firmware update and restart in order, because each step changes what the
 * next one sees. The other test sends door, relay and input commands and reads back door states,
 * relay states and logged events.
 */
using System;
using System.Linq;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.MelradexPlugin.Plugin.Elements;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using TallaRen.Timex.Shared.CommonClasses;
using Xunit;

namespace Timex.Tests.Melradex
{
    /// <summary>
    /// The controller's own jobs through PluginHost: status, clock, restart, firmware and the commands of
    /// doors, outputs and inputs. The controller starts with a firmware older than the SDK's.
    /// </summary>
    [Collection("DataStore")]
    public class MelradexControllerTests : MelradexFixture
    {
        /// <summary>
        /// A firmware number below RelevantFirmwareVersion makes the firmware update path
        /// reachable.
        /// </summary>
        public MelradexControllerTests()
            : base(6000)
        {
            AddPreset(ConfigurationProperties.EConfigType.TwoDoor);
            // Run arguments are the command, the parent name, the element type, the element name
            // and its settings JSON.
            Run("add", "ST-NC441", "Output", "Output", "{\"Number\":1,\"ImpulseDuration\":2}");
            Run("add", "ST-NC441", "Input", "Input", "{\"Number\":5}");
        }

        [Fact]
        public void StatusClockFirmwareUpdateAndRestart()
        {
            // Before any upload, every status line reports a hash mismatch.
            Assert.All(Statuses(Run("status", "ST-NC441")), item => Assert.Equal("NotRelevantXmlHashAsBit", item));

            var controller = Controller;
            // The clock is moved a day back so that synchronization has a visible effect. The
            // range of -1 to +3 seconds allows for how long the run takes.
            controller.SetTime(DateTime.Now.AddDays(-1));
            Run("synchronize-time", "ST-NC441");
            Assert.InRange(controller.GetTime(), DateTime.Now.AddSeconds(-1), DateTime.Now.AddSeconds(3));

            // The default firmware list has exactly one entry, model ST-NC441 version "6012", and
            // its fields feed the update command.
            var firmware = new DeviceElement("id", "name", null, controller, TimeZoneInfo.Local).GetDefaultFirmwares(null).Single();
            Assert.Equal(("ST-NC441", "6012"), (firmware.DeviceModel, firmware.Version));
            Run("update-firmware", "ST-NC441", firmware.FileName, firmware.Version, firmware.DeviceModel);
            var descriptor = controller.GetDescriptor();
            // After the update, the descriptor reports the relevant version and one reboot.
            Assert.Equal((RelevanceVersionAuditor.RelevantFirmwareVersion, 1), (descriptor.FirmwareVersion, descriptor.RebootsNumber));

            Run("restart", "ST-NC441");
            // Restart adds one to the reboot count, taking it from 1 to 2.
            Assert.Equal(2, controller.GetDescriptor().RebootsNumber);

            // The device cache service that tells of the second channel is not reachable here.
            var statuses = Statuses(Run("status", "ST-NC441"));
            // Only the first status line printed differs, and the lines after it report Relevant.
            Assert.Equal("NotConnectedSecondChannel", statuses[0]);
            Assert.All(statuses.Skip(1), item => Assert.Equal("Relevant", item));
        }

        /// <summary>
        /// Takes each line containing ", status " and returns the text after it up to the next
        /// comma. For example, "X, status Relevant, more" gives "Relevant". The order of the lines
        /// is kept.
        /// </summary>
        private static string[] Statuses(string tree)
        {
            return tree.Split('\n').Where(line => line.Contains(", status ")).Select(line => line.Split(new[] { ", status " }, StringSplitOptions.None)[1].Split(',')[0]).ToArray();
        }

        [Fact]
        public void DoorOutputAndInputCommandsReachTheController()
        {
            var controller = Controller;
            // The second door carries the " 1" suffix and is index 1 in the door state arrays.
            var door = ResManager.PunktDostupa + " 1";
            Run("open-door", door);
            Assert.True(controller.CheckOpenDoors()[1]);
            Run("close-door", door);
            Assert.False(controller.CheckOpenDoors()[1]);
            Run("block-door", door);
            Assert.Equal(EDoorMode.Blocked, controller.CheckModeDoors()[1]);
            Run("unblock-door", door);
            Assert.Equal(EDoorMode.Unblocked, controller.CheckModeDoors()[1]);

            Run("turn-on-output", "Output");
            // Relay 1 is the output added with Number 1 in the constructor.
            Assert.True(controller.CheckActivatedRelays()[1]);
            Run("turn-off-output", "Output");
            Assert.False(controller.CheckActivatedRelays()[1]);
            Run("impulse", "Output");
            var impulse = controller.ReadEvent(-1);
            // The impulse event carries 20 for the element's ImpulseDuration of 2.
            Assert.Equal(((byte) Event.EEventType.RelayImpulseByCommand, 20ul), (impulse.EventParam, impulse.ParamValue));

            Run("activate", "Input");
            // Both reads in the tuple take the same latest event. Its source is 5, the Number of
            // the added input.
            Assert.Equal(((byte) Event.EEventType.InputDemask, (ushort) 5), (controller.ReadEvent(-1).EventParam, controller.ReadEvent(-1).SourceNumber));
            Run("deactivate", "Input");
            Assert.Equal((byte) Event.EEventType.InputMask, controller.ReadEvent(-1).EventParam);
        }
    }
}
