/*
 * Tests that host the plugin's settings, connection and configuration controls in a real WinForms
 * window. Each test feeds a control settings JSON and edits a value through its DevExpress
 * editors. It then checks the JSON the control reports back and how many SettingsChanged events it
 * raised. The constructor resets the in-memory XPO store, adds a logical time zone that the door
 * test refers to by Oid, and gives the plugin connection settings that the wizard test expects to
 * see. Show, Descendants, Nodes and AllRows walk the hosted control trees, and
 * AssertShowsAndReports is the path most checks share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using Newtonsoft.Json.Linq;
using TallaRen.Timex;
using TallaRen.Timex.MelradexPlugin.Plugin;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using Xunit;

namespace Timex.Tests.Melradex
{
    /// <summary>
    /// The plugin's screens in a window: each shows the settings it is given and reports the change the
    /// user makes.
    /// </summary>
    [Collection("DataStore")]
    public class MelradexScreensTests : IDisposable
    {
        private readonly MelradexPlugin plugin;
        private readonly string officeOid;

        public MelradexScreensTests()
        {
            // Resetting first leaves the store holding only the zone created below; the DataStore
            // collection keeps tests from running alongside each other.
            InMemoryDataStore.Default.Reset();
            using (var uow = new UnitOfWork())
            {
                var office = new LogicalTimeZoneXPO(uow) { Name = "Office" };
                uow.CommitChanges();
                // Kept as a string because the door's settings JSON names the unlock time zone by
                // this Oid.
                officeOid = office.Oid.ToString();
            }

            plugin = new MelradexPlugin();
            plugin.SetConnectionSettings("{\"Ip\":\"127.0.0.1\",\"Port\":4001,\"Password\":7}");
        }

        public void Dispose()
        {
            plugin.Dispose();
        }

        [Fact]
        public void ElementScreensShowAndReportTheirSettings()
        {
            AssertShowsAndReports(plugin.GetSettingsControl(EType.AccessControlPanel), "{\"Gateway\":\"10.1.1.1\"}", "10.1.1.1", "Gateway", "10.1.1.9");
            AssertShowsAndReports(plugin.GetSettingsControl(EType.Reader), "{\"Number\":2,\"TimeoutPin\":10}", "10", "TimeoutPin", "20");
            AssertShowsAndReports(plugin.GetSettingsControl(EType.Output), "{\"Number\":3,\"ImpulseDuration\":5}", "5", "ImpulseDuration", "7");
            // No shown text is checked here, and the value is an enum, so AssertShowsAndReports
            // expects the field's integer form in the JSON.
            AssertShowsAndReports(plugin.GetSettingsControl(EType.RegistrationPoint), "{\"CountWorktimeEventBy\":0}", null, "CountWorktimeEventBy", CountWorktimeEventBy.AccessGrantedEvent);

            // The door's screen offers the logical time zones and tells which ones its settings use.
            var door = plugin.GetSettingsControl(EType.AccessPoint);
            door.SetSettings($"{{\"IsUnlockDoorByTimeZone\":true,\"UnlockDoorTimeZone\":\"{officeOid}\"}}");
            // Both calls use Single, so the door must report exactly one locked object: the Office
            // zone, as a time-zone lock.
            Assert.Equal((ELockDataType.TimeZone, officeOid), (door.GetLockedObjects().Single().LockObjectType, door.GetLockedObjects().Single().LockObjectId));
            // The same door control is reused, so its settings are replaced and edited after the
            // locked-object check.
            AssertShowsAndReports(door, "{\"UnlockTime\":5}", "5", "UnlockTime", "8");
        }

        [Fact]
        public void TheAddressScreenShowsTheNumberAndLetsNoOneChangeIt()
        {
            var control = plugin.GetSettingsControl(EType.Lock);
            var changes = 0;
            control.SettingsChanged += (sender, e) => changes++;
            using (Show(control))
            {
                control.SetSettings("{\"Number\":4}");
                Assert.Contains("4", GridValues(control));
                var grid = Descendants<PropertyGridControl>(control).Single();
                grid.FocusedRow = grid.GetRowByFieldName("Number");
                grid.ShowEditor();
                // ShowEditor opens no editor for the Number row, so ActiveEditor stays null and
                // the value cannot be typed over.
                Assert.Null(grid.ActiveEditor);
            }

            // No event and unchanged JSON show that neither showing nor focusing the read-only row
            // counts as a change.
            Assert.Equal((0, "{\"Number\":4}"), (changes, control.GetSettings()));
        }

        [Fact]
        public void ConnectionScreensShowAndReportTheConnectionSettings()
        {
            var panel = plugin.GetConnectionSettingsControl(EAppearanceType.Settings);
            // Assert.Equal compares the sequences in order, and VisibleFields lists rows
            // depth-first, parents before children.
            Assert.Equal(new[] { "Ip", "Port", "Password" }, VisibleFields(Descendants<PropertyGridControl>(panel).Single()));
            AssertShowsAndReports(panel, "{\"Ip\":\"127.0.0.9\"}", "127.0.0.9", "Port", "4371");
            // A fresh control, so the Port edit made on the first panel does not carry over.
            var cleared = plugin.GetConnectionSettingsControl(EAppearanceType.Settings);
            using (Show(cleared))
            {
                // An address cleared to nothing is refused with the empty-value error.
                var grid = Descendants<PropertyGridControl>(cleared).Single();
                grid.FocusedRow = grid.GetRowByFieldName("Ip");
                grid.ShowEditor();
                grid.ActiveEditor.EditValue = null;
                // PostEditor returns false when the value is refused, and the editor stays open so
                // its ErrorText can be read.
                Assert.False(grid.PostEditor());
                Assert.Equal(ResManager.ValueCantBeEmpty, grid.ActiveEditor.ErrorText);
            }

            var wizard = plugin.GetConnectionSettingsControl(EAppearanceType.Wizard);
            var changes = 0;
            wizard.SettingsChanged += (sender, e) => changes++;
            using (Show(wizard))
            {
                // The address box is found by its value; Single requires exactly one text editor
                // to hold it.
                var ip = Descendants<TextEdit>(wizard).Single(item => Equals(item.EditValue, "127.0.0.1"));
                // Compared as a ushort because Equals on boxed values also compares types, so an
                // int 4001 would not match.
                Assert.Contains(Descendants<TextEdit>(wizard), item => Equals(item.EditValue, (ushort) 4001));
                ip.EditValue = "127.0.0.7";
            }

            Assert.True(changes > 0);
            // Only Ip changed; Port and Password still carry the values given in the constructor.
            Assert.Equal(("127.0.0.7", 4001, 7), ((string) JObject.Parse(wizard.GetSettings())["Ip"], (int) JObject.Parse(wizard.GetSettings())["Port"], (int) JObject.Parse(wizard.GetSettings())["Password"]));
        }

        [Fact]
        public void TheConfigurationScreenSwitchesPresetsAndAddsFromThePaletteByTheRules()
        {
            var oneDoor = plugin.GetConfigurationControl(null, EAppearanceType.OneDoor);
            var changes = 0;
            oneDoor.SettingsChanged += (sender, e) => changes++;
            using (Show(oneDoor))
            {
                Assert.Single(plugin.GetConfiguration(oneDoor.GetSettings()).Children);
                // Choosing FourDoor on the radio group rebuilds the preset, and the test then
                // expects exactly one change event.
                Descendants<RadioGroup>(oneDoor).Single().EditValue = ConfigurationProperties.EConfigType.FourDoor;
            }

            Assert.Equal(1, changes);
            Assert.Equal(4, plugin.GetConfiguration(oneDoor.GetSettings()).Children.Count);

            // A custom tree: an output dragged from the palette onto the controller takes the lowest free
            // relay number; a reader can go into no door of the preset, both holding two already.
            var custom = plugin.GetConfigurationControl(plugin.GetConfiguration(plugin.GetConfigurationControl(null, EAppearanceType.OneDoor).GetSettings()), EAppearanceType.Settings);
            using (Show(custom))
            {
                var trees = Descendants<TreeList>(custom).ToList();
                // The palette is told apart as the tree that shows no column headers.
                var palette = trees.Single(item => !item.OptionsView.ShowColumns);
                var system = trees.Single(item => item != palette);
                // Nodes lists depth-first with roots first, so the first node is the root
                // controller and ElementAt(1) is its first child.
                var controller = Nodes(system).First();
                Assert.Equal(DragDropEffects.Move, palette.DragNodeTo(PaletteNode(palette, EType.Output), controller));
                Assert.Equal(DragDropEffects.None, palette.DragNodeTo(PaletteNode(palette, EType.Reader), Nodes(system).ElementAt(1)));

                // A name cleared to nothing is refused with the empty-value error.
                system.FocusedNode = controller;
                system.ShowEditor();
                system.ActiveEditor.EditValue = null;
                Assert.False(system.PostEditor());
                Assert.Equal(ResManager.ValueCantBeEmpty, system.ActiveEditor.ErrorText);
            }

            var output = plugin.GetConfiguration(custom.GetSettings()).Children.Single(item => item.Type == EType.Output);
            // The dragged output takes relay number 1, the lowest one free on the controller.
            Assert.Equal(1, (int) JObject.Parse(output.Settings)["Number"]);
        }

        private static void AssertShowsAndReports(SettingsControl control, string settings, string shown, string field, object value)
        {
            var changes = 0;
            control.SettingsChanged += (sender, e) => changes++;
            using (Show(control))
            {
                control.SetSettings(settings);
                // Pumping messages before counting makes any change event queued by SetSettings
                // count against the zero expected.
                Application.DoEvents();
                Assert.Equal(0, changes);
                if (shown != null)
                {
                    Assert.Contains(shown, GridValues(control));
                }

                var grid = Descendants<PropertyGridControl>(control).First();
                grid.FocusedRow = grid.GetRowByFieldName(field);
                grid.ShowEditor();
                grid.ActiveEditor.EditValue = value;
                // A true result means the edited value passed validation and was written to the
                // settings.
                Assert.True(grid.PostEditor());
            }

            Assert.True(changes > 0);
            // The expected text is the integer for an enum, otherwise ToString; for example 20
            // becomes "20", matching the JSON token's text.
            Assert.Equal(value is Enum ? Convert.ToInt32(value).ToString() : value.ToString(), JObject.Parse(control.GetSettings())[field].ToString());
        }

        private static IEnumerable<string> GridValues(Control control)
        {
            // The last cell of each row is taken as the value column; an empty cell yields null.
            return Descendants<DataGridView>(control).SelectMany(grid => grid.Rows.Cast<DataGridViewRow>()).Select(row => row.Cells[row.Cells.Count - 1].Value?.ToString());
        }

        private static IEnumerable<string> VisibleFields(PropertyGridControl grid)
        {
            return AllRows(grid.Rows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>()).Where(row => row.Visible && !string.IsNullOrEmpty(row.Properties.FieldName)).Select(row => row.Properties.FieldName);
        }

        private static IEnumerable<DevExpress.XtraVerticalGrid.Rows.BaseRow> AllRows(IEnumerable<DevExpress.XtraVerticalGrid.Rows.BaseRow> rows)
        {
            // Depth-first: each row comes before its nested child rows.
            return rows.SelectMany(row => new[] { row }.Concat(AllRows(row.ChildRows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>())));
        }

        private static TreeListNode PaletteNode(TreeList palette, EType type)
        {
            // Palette names are the localized resource text for the type, or the enum name when
            // there is no resource.
            return Nodes(palette).Single(node => node.GetValue("Name").ToString() == (ResManager.GetString(type.ToString()) ?? type.ToString()));
        }

        private static Form Show(Control control)
        {
            var form = new Form();
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            // Pumping messages lets handles and layout be created before editors are opened.
            Application.DoEvents();
            return form;
        }

        private static IEnumerable<T> Descendants<T>(Control control)
        {
            // Recurses into every child control but never yields the starting control itself;
            // matches come before their own descendants.
            return control.Controls.Cast<Control>().SelectMany(item => (item is T found ? new[] { found } : new T[0]).Concat(Descendants<T>(item)));
        }

        private static IEnumerable<TreeListNode> Nodes(TreeList tree)
        {
            return Flatten(tree.Nodes.Cast<TreeListNode>());
        }

        private static IEnumerable<TreeListNode> Flatten(IEnumerable<TreeListNode> nodes)
        {
            // Each node is yielded before its children, in the tree's order.
            return nodes.SelectMany(node => new[] { node }.Concat(Flatten(node.Nodes.Cast<TreeListNode>())));
        }
    }
}
