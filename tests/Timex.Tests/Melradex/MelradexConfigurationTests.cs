/*
 * Checks how the configuration builder lays out the element tree for each preset, how
 * ConfigurationController numbers elements and decides where they may go, and how a tree survives
 * the plugin's JSON round trip. Preset builds a fresh tree from a preset type on a fixed loopback
 * connection. Describe flattens any tree into one string, and most assertions compare against that
 * string. Because every test builds its own tree, a test that changes one tree leaves the others
 * untouched.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TallaRen.GalvoLor.Communication;
using TallaRen.Timex.MelradexPlugin.ConfigurationBuilder;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;
using Xunit;
using ConfigurationBuilder = TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.ConfigurationBuilder;

namespace Timex.Tests.Melradex
{
    /// <summary>
    /// The controller's element tree: the presets of the configuration control, the numbers the
    /// elements take and the rules of what goes where.
    /// </summary>
    public class MelradexConfigurationTests
    {
        private static MelradexComposite Preset(ConfigurationProperties.EConfigType type) =>
            new ConfigurationBuilder(type, new ConnectionProperties { Ip = "127.0.0.1", Port = 4001 }).BuildConfiguration();

        /// <summary>
        /// Recurses depth first and keeps the order of the children, so a door prints as
        /// "AccessPoint 0 (Lock 0, Reader 0 (RegistrationPoint 0), …)" and a leaf prints only as
        /// "Lock 0".
        /// </summary>
        private static string Describe(MelradexComposite item) =>
            $"{item.Type} {item.ElementNumber}" + (item.Children.Any() ? $" ({string.Join(", ", item.Children.Cast<MelradexComposite>().Select(Describe))})" : string.Empty);

        [Fact]
        public void PresetsGiveEachDoorItsLockReadersExitButtonAndDoorSensorAndWriteTheirNumbersIntoTheDoor()
        {
            var oneDoor = Preset(ConfigurationProperties.EConfigType.OneDoor);
            // Each door uses two input numbers, one for the exit button and one for the door
            // sensor. Here they are 0 and 1. A registration point carries the number of its
            // reader.
            Assert.Equal("AccessControlPanel 0 (AccessPoint 0 (Lock 0, Reader 0 (RegistrationPoint 0), Reader 1 (RegistrationPoint 1), ExitButton 0, DoorSensor 1))", Describe(oneDoor));
            var door = JObject.Parse(oneDoor.Children[0].Settings);
            // The door's Settings JSON holds the numbers of its readers and inputs, so these
            // values must match the child elements in the tree.
            Assert.Equal((0, 1, 0, 1), ((int) door["Reader1"], (int) door["Reader2"], (int) door["ExitButton"], (int) door["DoorSensor"]));
            var panel = JObject.Parse(oneDoor.Settings);
            // PushStatusInterval is not part of the connection that was passed in, so the builder
            // must supply the value 3 itself.
            Assert.Equal(("127.0.0.1", 4001, 3), ((string) panel["Ip"], (int) panel["Port"], (int) panel["PushStatusInterval"]));

            // The second door continues the numbering: lock 1, readers 2 and 3, and inputs 2 and
            // 3.
            Assert.Equal("AccessControlPanel 0 (AccessPoint 0 (Lock 0, Reader 0 (RegistrationPoint 0), Reader 1 (RegistrationPoint 1), ExitButton 0, DoorSensor 1), "
                         + "AccessPoint 1 (Lock 1, Reader 2 (RegistrationPoint 2), Reader 3 (RegistrationPoint 3), ExitButton 2, DoorSensor 3))",
                Describe(Preset(ConfigurationProperties.EConfigType.TwoDoor)));
            var fourDoors = Preset(ConfigurationProperties.EConfigType.FourDoor);
            // Door 3 of the four-door preset has only one reader, numbered 3. Its inputs are 2×3 =
            // 6 and 7.
            Assert.Equal("AccessPoint 3 (Lock 3, Reader 3 (RegistrationPoint 3), ExitButton 6, DoorSensor 7)", Describe((MelradexComposite) fourDoors.Children[3]));
            // A door with one reader has no Reader2 key, so the lookup gives null and the cast to
            // int? stays null.
            Assert.Null((int?) JObject.Parse(fourDoors.Children[3].Settings)["Reader2"]);
            // The first door keeps the bare name, and each later door gets " 1", " 2" or " 3"
            // appended.
            Assert.Equal(new[] { ResManager.PunktDostupa, ResManager.PunktDostupa + " 1", ResManager.PunktDostupa + " 2", ResManager.PunktDostupa + " 3" },
                fourDoors.Children.Select(item => item.Name));
            // Custom has no preset layout, so the builder rejects it.
            Assert.Throws<ArgumentOutOfRangeException>(() => Preset(ConfigurationProperties.EConfigType.Custom));
        }

        [Fact]
        public void ElementsTakeTheLowestFreeNumberOfTheirKindWhereTheRulesAllowThem()
        {
            var panel = Preset(ConfigurationProperties.EConfigType.OneDoor);
            var controller = new ConfigurationController(panel);
            var door = (MelradexComposite) panel.Children[0];

            // The door holds two readers already, and a reader goes only into a door.
            Assert.False(controller.CanCreate(EType.Reader));
            // A second lock is refused because the door already has one.
            Assert.False(controller.CanAddChild(EType.Lock, door));
            Assert.True(controller.CanAddChild(EType.Output, panel));
            Assert.False(controller.CanAddChild(EType.Input, door));

            // The output gets 1, not 0. Together with the next door's lock 2, this shows locks and
            // outputs drawing numbers from the same range, where lock 0 already holds 0.
            var output = controller.Create(EType.Output, panel);
            Assert.Equal(1, output.ElementNumber);
            // The new door is numbered 2 because 0 and 1 are taken. The output's 1 is also missing
            // from the free door numbers later on.
            var secondDoor = controller.Create(EType.AccessPoint, panel);
            // A door created through the controller starts with only its lock and has no readers
            // or inputs.
            Assert.Equal("AccessPoint 2 (Lock 2)", Describe(secondDoor));
            // There is now a door with room for a reader, so creating a reader becomes possible.
            Assert.True(controller.CanCreate(EType.Reader));
            var reader = controller.Create(EType.Reader, secondDoor);
            // Readers 0 and 1 are taken, so the new reader gets 2, and its registration point is
            // created along with it.
            Assert.Equal("Reader 2 (RegistrationPoint 2)", Describe(reader));
            Assert.Equal(2, (int) JObject.Parse(secondDoor.Settings)["Reader1"]);
            // With readers 0, 1 and 2 in use, only 3 is left, so the reader range runs from 0 to
            // 3.
            Assert.Equal(new byte[] { 3 }, controller.GetFreeNums(EType.Reader));

            // A new number of a reader is written into its door, and the old one is free again.
            controller.ReplaceNumber(EType.Reader, 2, 3);
            // ReplaceNumber gets the old and the new number. The element's own number is changed
            // separately afterwards.
            reader.ElementNumber = 3;
            Assert.Equal(3, (int) JObject.Parse(secondDoor.Settings)["Reader1"]);
            Assert.Equal(new byte[] { 2 }, controller.GetFreeNums(EType.Reader));

            // Removing the door also removes its reader, so reader number 3 is freed along with
            // door number 2.
            controller.Remove(secondDoor);
            // The order of GetFreeNums is not part of the contract, so the result is sorted before
            // comparing.
            Assert.Equal(new byte[] { 2, 3 }, controller.GetFreeNums(EType.Reader).OrderBy(item => item));
            Assert.Equal(new byte[] { 2, 3, 4, 5 }, controller.GetFreeNums(EType.AccessPoint).OrderBy(item => item));
        }

        [Fact]
        public void TheConfigurationsJsonGivesTheTreeBack()
        {
            // Composites point back to their root, as Root shows below, so reference loops must be
            // ignored when serializing.
            var settings = JsonConvert.SerializeObject(new ConfigurationProperties { ConfigType = ConfigurationProperties.EConfigType.OneDoor, Composite = Preset(ConfigurationProperties.EConfigType.OneDoor) },
                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

            var root = new TallaRen.Timex.MelradexPlugin.Plugin.MelradexPlugin().GetConfiguration(settings);

            // A registration point keeps no number in its settings: it takes its reader's when it is made.
            var restored = MelradexComposite.CreateComposite(root);
            // Apart from the second registration point's number, which is 0 here, the restored
            // tree matches the preset.
            Assert.Equal("AccessControlPanel 0 (AccessPoint 0 (Lock 0, Reader 0 (RegistrationPoint 0), Reader 1 (RegistrationPoint 0), ExitButton 0, DoorSensor 1))", Describe(restored));
            // Children[0].Children[2] is Reader 1. Its Root is the restored panel instance itself,
            // so CreateComposite links every level back to the top.
            Assert.Same(restored, ((MelradexComposite) restored.Children[0].Children[2]).Root);
        }
    }
}
