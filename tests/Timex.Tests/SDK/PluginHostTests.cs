/*
 * Runs PluginHost's `Program.Run` against the test plugins of this assembly, as its command line
 * would. The tests check plugin discovery, usage output, element commands, connection tests and
 * rule triggers and operations. Each run saves the process's XPO store to a temporary data file.
 * `System()` loads that file back to check what earlier runs left. `TestRulePlugins.Calls` records
 * the lifecycle steps of the rule plugins for the order checks.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using PluginHost;
using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Operation;
using Xunit;

namespace Timex.Tests.SDK
{
    /// <summary>
    /// PluginHost run as its command line is, on the plugins of this assembly; its data file is
    /// the process's XPO store kept in a file.
    /// </summary>
    [Collection("DataStore")]
    public class PluginHostTests : IDisposable
    {
        /// <summary>
        /// Must equal the name on `TestSystemPlugin`'s attribute; `Run` passes it to the host as
        /// the plugin to use.
        /// </summary>
        private const string PluginName = "Host test system";
        private readonly string assembly = typeof(TestSystemPlugin).Assembly.Location;
        private readonly string dataFile = Path.GetTempFileName();

        public PluginHostTests()
        {
            // The file `GetTempFileName` created is removed so the first run starts with no data.
            File.Delete(this.dataFile);
            InMemoryDataStore.Default.Reset();
            // The call log is static, so it is cleared for each test.
            TestRulePlugins.Calls.Clear();
        }

        public void Dispose()
        {
            InMemoryDataStore.Default.Reset();
            File.Delete(this.dataFile);
        }

        [Fact]
        public void FindsPluginsByTheirAttributeAndExports()
        {
            var catalog = new PluginCatalog(PluginCatalog.LoadAssemblies(new[] { this.assembly }));

            var attribute = catalog.SystemPlugins[typeof(TestSystemPlugin)];
            Assert.Equal((PluginName, EGroup.Controller, new Guid("5d0c0a4e-2a64-4a48-9f3e-6f1c2b7d9a11")), (attribute.Name, attribute.Group, attribute.Id));
            // The plugin is found by its name in any case, by its GUID in braces and upper case,
            // or by its class name.
            Assert.Equal(typeof(TestSystemPlugin), catalog.FindSystemPlugin("host test SYSTEM"));
            Assert.Equal(typeof(TestSystemPlugin), catalog.FindSystemPlugin("{5D0C0A4E-2A64-4A48-9F3E-6F1C2B7D9A11}"));
            Assert.Equal(typeof(TestSystemPlugin), catalog.FindSystemPlugin(nameof(TestSystemPlugin)));
            Assert.Equal(new[] { "TestOperation" }, catalog.OperationFactories.SelectMany(factory => factory.GetTypes()));
            Assert.Equal(new[] { "TestTrigger" }, catalog.TriggerFactories.SelectMany(factory => factory.GetTypes()));
        }

        [Fact]
        public void WithoutACommandPrintsTheUsageAndThePluginsFound()
        {
            var (code, output) = this.Run();

            // With no data file or command, the host prints its usage and the plugins found, and
            // exits with 2.
            Assert.Equal(2, code);
            Assert.StartsWith("PluginHost [assembly.dll ...] <data-file> <plugin> <command>", output);
            Assert.Contains("  Host test system (Controller, 5d0c0a4e-2a64-4a48-9f3e-6f1c2b7d9a11, TestSystemPlugin)", output);
            Assert.Contains("  TestOperation (operation)", output);
        }

        [Fact]
        public void DispatchesElementCommandsOnTheElementsOfTheDataFile()
        {
            Assert.Equal(0, this.Run("add", "-", "AccessControlPanel", "Panel").code);
            Assert.Equal(0, this.Run("add", "Panel", "AccessPoint", "Door 1", "4").code);
            // Emptying the store means the next run must find Door 1 by loading the data file.
            InMemoryDataStore.Default.Reset();

            var (code, output) = this.Run("open-door", "Door 1");

            Assert.Equal(0, code);
            Assert.Contains("  Door 1 (AccessPoint) id", output);
            var door = this.System().Root.Children.Single();
            // The first open-door leaves UI settings "4", service settings "5" and the door
            // waiting for synchronization.
            Assert.Equal(("4", "5", ESynchronizationStatus.NeedSynchronization), (door.UISharedSettings, door.ServiceSharedSettings, door.SynchronizationStatus));
            this.Run("open-door", "Door 1");
            Assert.Equal("2", this.System().Root.Children.Single().ServiceSettings.Settings);
            // A command the element lacks and an unknown element name each get their own message.
            Assert.Contains("Door 1 (AccessPoint) has no ICloseDoor.", this.Run("close-door", "Door 1").output);
            Assert.Contains("No element 'Door 9'.", this.Run("open-door", "Door 9").output);
        }

        [Fact]
        public void AnOperationOfTheRuleEngineOnADoorItAddedIsQueued()
        {
            this.Run("add", "-", "AccessControlPanel", "Panel");
            this.Run("add", "Panel", "AccessPoint", "Door 1");
            this.Run("elements");
            var door = this.System().Root.Children.Single();
            // After the `elements` run, the door lists open-door as its only supported command.
            Assert.Equal(OperationTypeXPO.ETypes.OperationOpenDoor, door.SupportedCommands.Single().Type);

            var output = new StringWriter();
            // Runs the open-door operation from its own assembly, with no system plugin named, on
            // the door's Oid.
            var code = Program.Run(new[] { typeof(OperationPluginManager).Assembly.Location, this.dataFile, "OperationOpenDoor", "execute", $"{{\"ExternalSystemOids\":[{door.Oid}]}}" }, output);

            Assert.Equal(0, code);
            Assert.Equal("OperationOpenDoor Door 1", new XPCollection<OperationXPO>(new UnitOfWork()).Select(item => $"{item.Type.Type} {item.Source.Name}").Single());
        }

        [Fact]
        public void KeepsConnectionSettingsOnlyAfterATestThatPasses()
        {
            Assert.Equal(0, this.Run("add", "-", "AccessControlPanel", "Panel").code);
            // A failed test returns 1 and a passing one 0; only the passing value is kept and is
            // reused when no settings are given.
            Assert.Equal(1, this.Run("test-connection", "wrong").code);
            Assert.Equal(0, this.Run("test-connection", "secret").code);

            Assert.Equal("secret", this.System().ConnectionSettings);
            Assert.Equal(0, this.Run("test-connection").code);
        }

        [Fact]
        public void PollsRealtimeEventsUntilTheGivenTimeIsOver()
        {
            this.Run("add", "-", "AccessControlPanel", "Panel");

            var (code, output) = this.Run("realtime", "Panel", "1");

            Assert.Equal(0, code);
            // Within one second the host polls once or twice; the tolerance covers the timing.
            Assert.Contains(" 1 events", output);
            Assert.InRange(TestRulePlugins.Calls.Count(call => call == "poll"), 1, 2);
        }

        [Fact]
        public void RunsTriggersAndOperationsAsTheRuleServiceDoes()
        {
            Assert.Contains("Triggered" + Environment.NewLine + "found late", this.Run("TestTrigger", "check", "late").output);
            Assert.Equal(0, this.Run("TestOperation", "execute", "level 2", "emp 1", "emp 2").code);

            // Each run goes through init, begin, end, take away and dispose in this order; only
            // the operation run adds its execute step between begin and end.
            Assert.Equal(new[] { "init", "begin", "end", "take away", "dispose", "init", "begin", "execute level 2: emp 1,emp 2", "end", "take away", "dispose" },
                TestRulePlugins.Calls);
        }

        /// <summary>
        /// Loads the data file into the process store and reads the one plugin object the runs
        /// kept.
        /// </summary>
        private ExternalSystemPluginXPO System()
        {
            InMemoryDataStore.Default.Open(this.dataFile);
            return new XPCollection<ExternalSystemPluginXPO>(new UnitOfWork()).Single();
        }

        private (int code, string output) Run(params string[] command)
        {
            // Commands that name a rule plugin (starting with "Test") take no system plugin name;
            // with no command at all only the assembly is passed, which gives the usage.
            var plugin = command.Length > 0 && command[0].StartsWith("Test") ? new string[0] : new[] { PluginName };
            var args = command.Length == 0
                ? new[] { this.assembly }
                : new[] { this.assembly, this.dataFile }.Concat(plugin).Concat(command).ToArray();
            var output = new StringWriter();
            return (Program.Run(args, output), output.ToString());
        }
    }
}
