using System.IO;
using System.Linq;
using PluginHost;
using TallaRen.Timex.PullZKPlugin.Plugin;
using Xunit;

namespace Timex.Tests.PullZK
{
    /// <summary>
    /// The plugin as PluginHost finds and runs it: its connection settings kept as JSON between runs,
    /// its element tree filled, a door opened.
    /// </summary>
    public class PluginHostTests : PanelFixture
    {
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
            Assert.Equal(0, Run("add", "-", "AccessControlPanel", "Panel", "{}").code);
            Run("add", "Panel", "AccessPoint", "Door 2", "{\"Number\":2,\"DoorUnlockTimeout\":3}");
            Run("add", "Door 2", "Reader", "Reader 2", "{\"Number\":2}");

            Assert.Contains("Connection is fine.", Run("test-connection", ConnectionSettings).output);
            var tree = Run("elements").output;
            Assert.Contains("Panel (AccessControlPanel)", tree);
            Assert.Contains("    Reader 2 (Reader)", tree);
            Assert.Equal(0, Run("open-door", "Door 2").code);
            Assert.Equal(3, Panel.DoorOutputs[2]);
            Assert.Contains("\"IP\":\"127.0.0.1\"", Run("search", "{\"Address\":\"127.255.255.255\"}").output);
        }

        private (int code, string output) Run(params string[] arguments)
        {
            var writer = new StringWriter();
            var code = Program.Run(new[] { typeof(PullZkPlugin).Assembly.Location, dataFile, PullZkPlugin.DeviceName }.Concat(arguments).ToArray(), writer);
            return (code, writer.ToString());
        }
    }
}
