/*
 * Runs the Lenel plugin through PluginHost.Program.Run with commands such as add, elements,
 * synchronize-configuration, test-connection, read-configuration, settings-control and finalize.
 * After each run it reopens the data file with InMemoryDataStore.Default.Open to inspect what was
 * stored. Other tests create LenelPlugin or Element directly, edit their WinForms controls and
 * read back the settings strings they return. Unreachable carries a password so the tests can
 * check that it never appears in encrypted settings, and its address makes connection attempts
 * fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Newtonsoft.Json;
using TallaRen.Timex.Common.Controls;
using TallaRen.Timex.Common.Database;
using TallaRen.Timex.LenelPlugin.ExternalSystem;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.ExternalSystem.UI;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii;
using System.Windows.Forms;
using Xunit;
using CommonStatic = TallaRen.Timex.LenelPlugin.Lenel.CommonStatic;

namespace Timex.Tests.Lenel
{
    /// <summary>
    /// The Lenel plugin as PluginHost runs it (the data file is the process's XPO store kept in a
    /// file), and its controls.
    /// </summary>
    [Collection("DataStore")]
    public sealed class PluginTests : IDisposable
    {
        private const string PluginName = "Lenel Systems";
        private static readonly SqlConnectionProperties Unreachable = new SqlConnectionProperties("127.0.0.1,1", "sa", "secret", true, "AccessControl");
        private readonly string assembly = typeof(LenelPlugin).Assembly.Location;
        private readonly string dataFile = Path.GetTempFileName();

        public PluginTests()
        {
            // Only the temporary file's name is kept; PluginHost is given the path and the file is
            // removed first.
            File.Delete(dataFile);
            InMemoryDataStore.Default.Reset();
        }

        public void Dispose()
        {
            InMemoryDataStore.Default.Reset();
            File.Delete(dataFile);
        }

        [Fact]
        public void FillsItsSystemAndKeepsItsConnectionEncrypted()
        {
            var (code, output) = Run("add", "-", "LenelSystems", "Lenel 1");
            Assert.Equal(0, code);
            (code, output) = Run("elements");
            Assert.Equal(0, code);
            Assert.Contains("Lenel 1 (LenelSystems)", output);

            var plugin = new LenelPlugin();
            // The encrypted string must not contain the password "secret".
            var settings = CommonStatic.EncryptSerializeProperties(Unreachable);
            plugin.SetConnectionSettings(settings);
            Assert.DoesNotContain("secret", settings);
            // Decrypting what the plugin returns gives exactly the JSON of the original
            // properties.
            Assert.Equal(JsonConvert.SerializeObject(Unreachable), CommonStatic.DecryptProperties(plugin.GetConnectionSettings()));

            var control = (ConnectionControl)plugin.GetConnectionSettingsControl(EAppearanceType.Default);
            control.SetSettings(settings);
            var changed = 0;
            // The handler is attached after SetSettings, so the count covers only the edit below.
            control.SettingsChanged += (sender, e) => changed++;
            var fields = control.Controls.Find("sqlSettXtraUserControl1", true).OfType<SQLSettXtraUserControl>().Single();
            // Editing the first text box of the SQL fields control changes the server. The test
            // expects one SettingsChanged event for it.
            fields.Controls[0].Controls.OfType<TextBox>().First().Text = "lenel-server";
            Assert.Equal(1, changed);
            // The new server is combined with the catalog and user that SetSettings loaded.
            Assert.Equal(("lenel-server", "AccessControl", "sa"), Properties(control.GetSettings()));
        }

        [Fact]
        public void TheConnectionScreenOpensWithItsDefaultsOrTheStoredConnectionAndKeepsItWhenClosed()
        {
            Run("add", "-", "LenelSystems", "Lenel 1");
            Assert.Equal(0, Run("synchronize-configuration").Item1);
            // With no stored connection, the screen shows the defaults "(local)" and
            // "AccessControl".
            Assert.Equal(("(local)", "AccessControl"), ShowConnectionScreen());

            InMemoryDataStore.Default.Open(dataFile);
            using (var uow = new UnitOfWork())
            {
                new XPCollection<ExternalSystemPluginXPO>(uow).Single().ConnectionSettings = CommonStatic.EncryptSerializeProperties(Unreachable);
                uow.CommitChanges();
            }
            // Once a connection is stored, the screen shows its server and catalog instead.
            Assert.Equal(("127.0.0.1,1", "AccessControl"), ShowConnectionScreen());
            InMemoryDataStore.Default.Open(dataFile);
            using (var uow = new UnitOfWork())
                Assert.Equal(("127.0.0.1,1", "AccessControl", "sa"), Properties(new XPCollection<ExternalSystemPluginXPO>(uow).Single().ConnectionSettings));
        }

        [Fact]
        public void AServerThatDoesNotAnswerFailsTheTestAndTheConfigurationRead()
        {
            // The element is added with CompanyFieldName set, so the test can check that a failed
            // read does not lose it.
            Run("add", "-", "LenelSystems", "Lenel 1", JsonConvert.SerializeObject(new ElementSettings { CompanyFieldName = "LOCATION" }));

            var (code, output) = Run("test-connection", CommonStatic.EncryptSerializeProperties(Unreachable));
            // Both failing commands exit with code 1 and put the SqlException in the output.
            Assert.Equal(1, code);
            Assert.Contains("SqlException", output);

            (code, output) = Run("read-configuration");
            Assert.Equal(1, code);
            Assert.Contains("SqlException", output);
            InMemoryDataStore.Default.Open(dataFile);
            using (var uow = new UnitOfWork())
                Assert.Equal("LOCATION", JsonConvert.DeserializeObject<ElementSettings>(new XPCollection<ExternalSystemObjectXPO>(uow).Single().UISharedSettings).CompanyFieldName);
        }

        [Fact]
        public void TheSettingsControlOffersTheReadFieldsAndGivesTheSettings()
        {
            var control = new LenelPlugin().GetSettingsControl(EType.LenelSystems);
            using (var form = new Form { Controls = { control } })
            {
                form.Show();
                // These settings stand for a configuration already read: the employee table's
                // fields, and the columns of the related table LOCATION.
                var read = new ElementSettings { EmpTableFields = { "LOCATION", "BDATE" }, RelatedTables = { ["LOCATION"] = new System.Collections.Generic.List<string> { "ID", "NAME" } } };
                control.SetSettings(JsonConvert.SerializeObject(read));
                var boxes = control.Controls[0].Controls.OfType<ComboBox>().ToList();
                // The first combo box offers the employee table fields in their given order.
                Assert.Equal(new object[] { "LOCATION", "BDATE" }, boxes[0].Items.Cast<object>());

                boxes[0].Text = "LOCATION";
                // Choosing LOCATION in the first box fills the second box with LOCATION's related
                // columns.
                Assert.Equal(new object[] { "ID", "NAME" }, boxes[1].Items.Cast<object>());
                boxes[1].Text = "NAME";
                var settings = JsonConvert.DeserializeObject<ElementSettings>(control.GetSettings());
                Assert.Equal(("LOCATION", "NAME"), (settings.CompanyFieldName, settings.CompanyRemoteFieldName));
                Assert.Equal(new[] { "LOCATION", "BDATE" }, settings.EmpTableFields);
            }
        }

        [Fact]
        public void TheImportControlGivesTheChosenImportSettings()
        {
            var control = new Element("lenel-4", "Lenel", null, Unreachable).GetSettingsControl();
            using (var form = new Form { Controls = { control } })
            {
                form.Show();
                var rows = control.Controls[0].Controls;
                // Only the Events box is checked here, so ImportEmployees is expected to stay
                // false.
                rows.OfType<CheckBox>().Single(item => item.Text == "Events").Checked = true;
                rows.OfType<ComboBox>().Single().SelectedItem = ImportSettings.EImportEventsMode.LastDays;
                rows.OfType<NumericUpDown>().Single().Value = 3;

                var settings = JsonConvert.DeserializeObject<ImportSettings>(control.GetSettings());
                // The mode and the day count are read back as chosen: LastDays, with 3 days.
                Assert.Equal((true, false, ImportSettings.EImportEventsMode.LastDays, 3), (settings.ImportEvents, settings.ImportEmployees, settings.ImportEventsMode, settings.ImportEventsOverLastDays));
            }
        }

        [Fact]
        public void FinalizingRemovesOnlyThisSystemsRegistrationPoints()
        {
            var (_, output) = Run("add", "-", "LenelSystems", "Lenel 1");
            // The system id is read from the "add" output, from the text after " id ".
            var systemId = Regex.Match(output, @" id (\S+)").Groups[1].Value;
            InMemoryDataStore.Default.Open(dataFile);
            using (var uow = new UnitOfWork())
            {
                new TochkaRegistraciiXPO(uow) { Name = "Lenel door", ExternalSystemID = systemId };
                // This point belongs to another system id and must survive finalize.
                new TochkaRegistraciiXPO(uow) { Name = "Other door", ExternalSystemID = "another system" };
                uow.CommitChanges();
            }

            var (code, _) = Run("finalize");

            Assert.Equal(0, code);
            InMemoryDataStore.Default.Open(dataFile);
            using (var uow = new UnitOfWork())
                Assert.Equal(new[] { "Other door" }, new XPCollection<TochkaRegistraciiXPO>(uow).Select(item => item.Name));
        }

        /// <summary>
        /// Runs the connection screen, closes it once shown and gives the server and database it showed.
        /// </summary>
        private (string, string) ShowConnectionScreen()
        {
            (string, string) shown = (null, null);
            // The handler is declared as null first so that the lambda can refer to itself and
            // unsubscribe.
            EventHandler close = null;
            close = (sender, e) =>
            {
                // Unsubscribing first makes the handler run only once, because Idle keeps firing
                // while the message loop is idle.
                Application.Idle -= close;
                var form = Application.OpenForms.Cast<Form>().Single();
                var fields = form.Controls.Find("sqlSettXtraUserControl1", true).Single().Controls[0].Controls.OfType<TextBox>().ToList();
                // The first text box holds the server and the second holds the database.
                shown = (fields[0].Text, fields[1].Text);
                form.Close();
            };
            // The settings-control command shows the screen and blocks in its message loop. The
            // Idle handler reads the fields and closes the form, which lets Run return.
            Application.Idle += close;
            Assert.Equal(0, Run("settings-control", "connection").Item1);
            return shown;
        }

        private static (string, string, string) Properties(string settings)
        {
            // The stored string is decrypted to JSON before it is deserialized into the
            // properties.
            var properties = JsonConvert.DeserializeObject<SqlConnectionProperties>(CommonStatic.DecryptProperties(settings));
            return (properties.DataSource, properties.Catalog, properties.UserId);
        }

        private (int, string) Run(params string[] arguments)
        {
            var output = new StringWriter();
            // The arguments are the plugin assembly, the data file and the plugin name, followed
            // by the command. The exit code and the output are returned together.
            var code = PluginHost.Program.Run(new[] { assembly, dataFile, PluginName }.Concat(arguments).ToArray(), output);
            return (code, output.ToString());
        }
    }
}
