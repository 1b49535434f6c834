/*
 * Runs the PullZK plugin through PluginHost's `Program.Run` as the command line would. The host
 * keeps its elements and connection settings in a temporary data file between separate runs. The
 * tests also read the panel's outputs and the shared event store to check what those runs did.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Xpo;
using PluginHost;
using TallaRen.Timex.PullZKPlugin.Plugin;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using Xunit;

namespace Timex.Tests.PullZK
{
    /// <summary>
    /// The plugin as PluginHost finds and runs it: its connection settings kept as JSON between runs,
    /// its element tree filled, a door opened, the passes at a door stored by realtime.
    /// </summary>
    public class PluginHostTests : PanelFixture
    {
        /// <summary>
        /// `GetTempFileName` creates the file; tests delete it first so the host starts with no
        /// data file, and `Dispose` removes whatever the runs left.
        /// </summary>
        private readonly string dataFile = Path.GetTempFileName();

        public override void Dispose()
        {
            base.Dispose();
            File.Delete(dataFile);
        }

        [Fact]
        public void HostFindsThePluginKeepsItsSettingsAndRunsItsJobs()
        {
            File.Delete(dataFile);
            // "-" as the parent makes the panel the root of the tree.
            Assert.Equal(0, Run("add", "-", "AccessControlPanel", "Panel", "{}").code);
            Run("add", "Panel", "AccessPoint", "Door 2", "{\"Number\":2,\"DoorUnlockTimeout\":3}");
            Run("add", "Door 2", "Reader", "Reader 2", "{\"Number\":2}");

            Assert.Contains("Connection is fine.", Run("test-connection", ConnectionSettings).output);
            var tree = Run("elements").output;
            Assert.Contains("Panel (AccessControlPanel)", tree);
            // Four spaces of indent place Reader 2 two levels below the panel, under Door 2.
            Assert.Contains("    Reader 2 (Reader)", tree);
            Assert.Equal(0, Run("open-door", "Door 2").code);
            // Output 2 takes Door 2's `DoorUnlockTimeout` of 3.
            Assert.Equal(3, Panel.DoorOutputs[2]);
            Assert.Contains("\"IP\":\"127.0.0.1\"", Run("search", "{\"Address\":\"127.255.255.255\"}").output);
        }

        [Fact]
        public void RealtimeStoresEveryPassOfASecond()
        {
            using (var uow = new UnitOfWork())
            {
                // Adds PINs 3 to 12 with cards 300 to 1200; with the fixture's PINs 1 and 2 (cards
                // 100 and 200), every card `pin * 100` for 1 to 12 is known.
                Enumerable.Range(3, 10).ToList().ForEach(pin => new EmployerXPO(uow) { Pin = pin, CardNumber = (ulong)pin * 100 });
                uow.CommitChanges();
            }
            // Uploads all twelve employees to the panel before the host starts listening.
            Panel_.Reconfigure(Root, Lifetime);
            File.Delete(dataFile);
            Run("add", "-", "AccessControlPanel", "Panel", "{\"IsMonitoringEnabled\":true}");
            Run("test-connection", ConnectionSettings);

            // Twelve cards 0.2 s apart while realtime polls once a second: several passes in each second.
            var realtime = Task.Run(() => Run("realtime", "Panel", "5"));
            Thread.Sleep(500);
            Enumerable.Range(1, 12).ToList().ForEach(pin => { Panel.Swipe((pin * 100).ToString(), 1); Thread.Sleep(200); });

            Assert.Equal(0, realtime.Result.code);
            Assert.Equal(12, new XPCollection<ExternalSystemEventXPO>(new UnitOfWork()).Count);
        }

        /// <summary>
        /// Calls the host with the plugin's assembly, the data file and the plugin's device name
        /// ahead of the command, and returns the exit code with everything written.
        /// </summary>
        private (int code, string output) Run(params string[] arguments)
        {
            var writer = new StringWriter();
            var code = Program.Run(new[] { typeof(PullZkPlugin).Assembly.Location, dataFile, PullZkPlugin.DeviceName }.Concat(arguments).ToArray(), writer);
            return (code, writer.ToString());
        }
    }
}
