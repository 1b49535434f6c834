/*
 * Seeds an external-system plugin whose root Panel has four children, each supporting a different
 * command or none, plus two workstations. It runs the external-system operation rules through the
 * plugin host and checks the queued operations. A second test hosts the OperationOpenDoor settings
 * control in a form and drives its tree checkboxes and ribbon buttons, reading the ticked Oids
 * back from the plugin's settings JSON.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraTreeList;
using TallaRen.Timex.Common.Controls.ExternalSystemsTree;
using Newtonsoft.Json.Linq;
using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Operation;
using Xunit;

namespace Timex.Tests.GlobalLinks
{
    /// <summary>
    /// Operations on external system objects (the 27 Operation* types) and "PlayOnlineVideo": the objects are
    /// ticked in a tree of those that support the operation, and executing queues it for each ticked one.
    /// </summary>
    public class ExternalSystemOperationsTests : RuleHost
    {
        /// <summary>
        /// Oids of the root, its four children and the two workstations Hall and Desk.
        /// </summary>
        private int panel, door, lamp, camera, dark, hall, desk;

        public ExternalSystemOperationsTests()
        {
            Store(uow =>
            {
                var system = new ExternalSystemPluginXPO(uow) { PluginInfo = new ExternalSystemPluginInfoXPO(uow) { Name = "Panel", ExternalSystemGroup = EGroup.Controller } };
                // Local helper that creates a named child of system under parent and adds each
                // given command to its supported commands.
                ExternalSystemObjectXPO Element(string name, ExternalSystemObjectXPO parent, params OperationTypeXPO.ETypes[] commands)
                {
                    var element = new ExternalSystemObjectXPO(uow) { Name = name, Plugin = system, Parent = parent };
                    commands.ToList().ForEach(command => element.SupportedCommands.Add(Type(uow, command)));
                    return element;
                }

                system.Root = Element("Panel", null);
                var door = Element("Door", system.Root, OperationTypeXPO.ETypes.OperationOpenDoor);
                var lamp = Element("Lamp", system.Root, OperationTypeXPO.ETypes.OperationTurnOnOutput);
                var camera = Element("Camera", system.Root, OperationTypeXPO.ETypes.OperationPlayOnlineVideo);
                // Dark supports no command, so it is skipped wherever it is ticked.
                var dark = Element("Dark", system.Root);
                (this.panel, this.door, this.lamp, this.camera, this.dark) = (system.Root.Oid, door.Oid, lamp.Oid, camera.Oid, dark.Oid);
                (this.hall, this.desk) = (new RabochayaStanciyaXPO(uow) { Name = "Hall" }.Oid, new RabochayaStanciyaXPO(uow) { Name = "Desk" }.Oid);
            });
        }

        [Fact]
        public void ExecutionQueuesTheOperationForTheTickedObjectsThatSupportIt()
        {
            // The manager exposes 27 operation types.
            Assert.Equal(27, new OperationPluginManager().GetTypes().Count());

            // The lamp is ticked but supports only turning an output on, so it yields nothing;
            // OperationSettings becomes the door operation's parameter.
            this.Run("OperationOpenDoor", "execute", $"{{\"ExternalSystemOids\":[{this.door},{this.lamp}],\"OperationSettings\":\"5\"}}");

            Assert.Equal(new[] { "OperationOpenDoor Door 5" }, Operations());
        }

        [Fact]
        public void TreeOffersTheSupportingObjectsToTickSelectAllAndClearAll()
        {
            using (var provider = new OperationPluginManager().GetUIProvider())
            using (var form = new Form())
            {
                var plugin = provider.Get("OperationOpenDoor");
                plugin.SetSettings("{\"ExternalSystemOids\":[]}");
                // With the control inside the form, Controls can find both the ribbon and the tree
                // by searching from the form.
                form.Controls.Add(plugin.GetControl());
                var buttons = ChangeAccessLevelTests.Controls(form).OfType<RibbonControl>().Single().Items.OfType<BarButtonItem>().ToList();
                var tree = ChangeAccessLevelTests.Controls(form).OfType<TreeList>().Single();
                // Reads the ticked Oids from the plugin's current settings each time it is called.
                int[] Ticked() => JObject.Parse(plugin.GetSettings())["ExternalSystemOids"].Values<int>().ToArray();

                // The panel only leads to the door; it cannot be ticked itself, and the lamp is not offered.
                Assert.Equal(new[] { "Door" }, tree.Nodes.Single().Nodes.Select(node => ((ExternalSystemNode)tree.GetDataRecordByNode(node)).Name));
                // Clicking the root's checkbox puts no Oid into the settings.
                tree.ClickNodeCheckBox(tree.Nodes.Single());
                Assert.Empty(Ticked());
                tree.ClickNodeCheckBox(tree.Nodes.Single().Nodes.Single());
                Assert.Equal(new[] { this.door }, Ticked());
                Assert.True(tree.Nodes.Single().Nodes.Single().Checked);
                // Clear all removes every tick; select all then ticks only Door, the one object
                // that supports the operation.
                buttons.Single(item => item.Name == "barButtonItemClearAll").PerformClick();
                Assert.Empty(Ticked());
                buttons.Single(item => item.Name == "barButtonItemSelectAll").PerformClick();
                Assert.Equal(new[] { this.door }, Ticked());
                provider.TakeAway(plugin);
            }
        }

        [Fact]
        public void PlayOnlineVideoQueuesEachCameraForEachWorkstation()
        {
            // Two workstations and two cameras, one of which supports no video command.
            this.Run("PlayOnlineVideo", "execute",
                $"{{\"Workstations\":[{this.hall},{this.desk}],\"Cameras\":{{\"ExternalSystemOids\":[{this.camera},{this.dark}]}}}}");

            // One operation per workstation for Camera, with the workstation Oid as its parameter;
            // Dark adds none, so 2 × 1 gives two lines.
            Assert.Equal(new[] { this.hall, this.desk }.Select(item => $"OperationPlayOnlineVideo Camera {item}").OrderBy(item => item), Operations());
        }
    }
}
