/*
 * Shows each settings screen of the plugin in a real WinForms window and drives it through its
 * child controls. The checks use the grids and tree lists that make up each screen.
 * `AssertShowsAndReports` checks that given settings appear in a grid without raising
 * `SettingsChanged`, and that an edit in the property grid raises it and reaches `GetSettings`.
 * The configuration test drags palette nodes onto the system tree through DevExpress's
 * `DragNodeTo`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraVerticalGrid;
using Newtonsoft.Json.Linq;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using Xunit;

namespace Timex.Tests.PullZK
{
    /// <summary>
    /// The plugin's screens in a window: each shows the settings it is given and reports a change the
    /// user makes in its grid.
    /// </summary>
    public class ScreensTests : PanelFixture
    {
        [Fact]
        public void PanelScreenShowsAndReportsItsSettings()
        {
            AssertShowsAndReports(Plugin.GetSettingsControl(EType.AccessControlPanel), "{\"Gateway\":\"10.1.1.1\"}", "10.1.1.1", "Gateway", "10.1.1.9");
        }

        [Fact]
        public void DoorScreenShowsAndReportsItsSettingsAndLocksItsTimeZones()
        {
            var control = Plugin.GetSettingsControl(EType.AccessPoint);
            // Working by time zone "1" makes the door screen lock that zone.
            control.SetSettings("{\"WorkByTimeZone\":\"1\"}");
            Assert.Equal("1", control.GetLockedObjects().Single().LockObjectId);
            // The value is passed as the number 9; the check compares it as text, "9".
            AssertShowsAndReports(control, "{\"DoorUnlockTimeout\":7}", "7", "DoorUnlockTimeout", 9);
        }

        [Fact]
        public void ReaderScreenShowsAndReportsItsSettings()
        {
            AssertShowsAndReports(Plugin.GetSettingsControl(EType.Reader), "{\"ReadingDelay\":3}", "3", "ReadingDelay", 4);
        }

        [Fact]
        public void ConnectionScreensShowAndReportTheirSettings()
        {
            // The settings screen is checked by its shown Ip, then its Port is edited.
            AssertShowsAndReports(Plugin.GetConnectionSettingsControl(EAppearanceType.Settings), "{\"Ip\":\"127.0.0.9\"}", "127.0.0.9", "Port", 4371);
            var wizard = Plugin.GetConnectionSettingsControl(EAppearanceType.Wizard);
            // The wizard starts with the port of the connection settings the fixture gave the
            // plugin.
            Assert.Equal(Panel.Port, (int)JObject.Parse(wizard.GetSettings())["Port"]);
            AssertShowsAndReports(wizard, "{\"Ip\":\"127.0.0.8\"}", "127.0.0.8", "Ip", "127.0.0.7");
        }

        [Fact]
        public void SearchingScreenShowsAndReportsItsSettings()
        {
            AssertShowsAndReports(Plugin.GetSearchingControl(), "{\"Address\":\"127.255.255.255\"}", "127.255.255.255", "Address", "127.0.0.1");
        }

        [Fact]
        public void ConfigurationEditorMakesTheStandardLayoutAndAddsByTheRules()
        {
            var standard = Plugin.GetConfigurationControl(null, EAppearanceType.Default);
            var doors = Plugin.GetConfiguration(standard.GetSettings()).Children;
            // No connection test has read a door count here, and the standard layout has four
            // doors.
            Assert.Equal(4, doors.Count);
            Assert.Equal(new[] { EType.Reader, EType.ExitButton, EType.DoorSensor }, doors[0].Children.Select(item => item.Type).ToArray());

            // A custom layout starts from the panel alone; a door dragged from the palette onto the panel is
            // added, with the lowest free number, and a reader on it; a second reader is refused.
            var panel = new ConfigurationContainer { ElementId = "panel", Name = "Panel", Type = EType.AccessControlPanel, Settings = "{}" };
            var custom = Plugin.GetConfigurationControl(panel, EAppearanceType.Settings);
            var changes = 0;
            custom.SettingsChanged += (sender, e) => changes++;
            using (var form = Show(custom))
            {
                var trees = Descendants<TreeList>(custom).ToList();
                // The palette is told apart as the one tree list without column headers; `Single`
                // requires exactly two tree lists in the control.
                var palette = trees.Single(item => !item.OptionsView.ShowColumns);
                var system = trees.Single(item => item != palette);
                // Palette nodes are named by the resource text of the type, or by the enum name
                // when no resource exists.
                Func<EType, DevExpress.XtraTreeList.Nodes.TreeListNode> paletteNode = type => Nodes(palette).Single(node => node.GetValue("Name").ToString() == (TallaRen.Timex.Shared.CommonClasses.ResManager.GetString(type.ToString()) ?? type.ToString()));

                // `Move` means the drop is accepted.
                Assert.Equal(DragDropEffects.Move, palette.DragNodeTo(paletteNode(EType.AccessPoint), Nodes(system).Single()));
                // The new door is the node ending in " 1" other than the first node, which is the
                // panel.
                var door = Nodes(system).Single(node => node.GetValue("Name").ToString().EndsWith(" 1") && node != Nodes(system).First());
                Assert.Equal(DragDropEffects.Move, palette.DragNodeTo(paletteNode(EType.Reader), door));
                // A second reader on the same door is refused with `None`.
                Assert.Equal(DragDropEffects.None, palette.DragNodeTo(paletteNode(EType.Reader), door));
            }

            var configuration = Plugin.GetConfiguration(custom.GetSettings());
            Assert.Equal(EType.Reader, configuration.Children.Single(item => item.Type == EType.AccessPoint).Children.Single().Type);
            Assert.Equal(1, (int)JObject.Parse(configuration.Children.Single().Settings)["Number"]);
            // Each accepted drop raised `SettingsChanged` once; the refused drop raised nothing.
            Assert.Equal(2, changes);
        }

        /// <summary>
        /// Shows the control, gives it the settings, checks that its grid shows the value, edits the field
        /// in the grid and checks the change is reported and kept.
        /// </summary>
        private static void AssertShowsAndReports(SettingsControl control, string settings, string shown, string field, object value)
        {
            var changes = 0;
            control.SettingsChanged += (sender, e) => changes++;
            using (var form = Show(control))
            {
                // Settings set in code must not count as a change made by the user.
                control.SetSettings(settings);
                Application.DoEvents();
                Assert.Equal(0, changes);
                // Looks in column 1 of every row of every `DataGridView` under the control for the
                // shown text.
                Assert.Contains(shown, Descendants<DataGridView>(control).SelectMany(grid => grid.Rows.Cast<DataGridViewRow>()).Select(row => row.Cells[1].Value?.ToString()));

                var grid = Descendants<PropertyGridControl>(control).First();
                grid.FocusedRow = grid.GetRowByFieldName(field);
                grid.ShowEditor();
                // The value is set on the grid's active editor, and `PostEditor` must succeed for
                // the edit to reach the settings.
                grid.ActiveEditor.EditValue = value;
                Assert.True(grid.PostEditor());
            }

            Assert.True(changes > 0);
            // Checked after the form is disposed, so the settings are read from the control
            // itself.
            Assert.Equal(value.ToString(), JObject.Parse(control.GetSettings())[field].ToString());
        }

        /// <summary>
        /// Shows the control in a new form filling it, and pumps messages once so it is created and
        /// laid out before checks.
        /// </summary>
        private static Form Show(Control control)
        {
            var form = new Form();
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static IEnumerable<T> Descendants<T>(Control control)
        {
            // Depth-first: each child comes before its own descendants, then the next child
            // follows.
            return control.Controls.Cast<Control>().SelectMany(item => (item is T found ? new[] { found } : new T[0]).Concat(Descendants<T>(item)));
        }

        private static IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> Nodes(TreeList tree)
        {
            return Flatten(tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>());
        }

        private static IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> Flatten(IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> nodes)
        {
            // Lists every node in pre-order, each parent before its subtree.
            return nodes.SelectMany(node => new[] { node }.Concat(Flatten(node.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>())));
        }
    }
}
