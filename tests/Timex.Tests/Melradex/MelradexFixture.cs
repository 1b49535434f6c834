using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using GalvoLorController;
using Newtonsoft.Json;
using PluginHost;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Communication;
using TallaRen.Timex.MelradexPlugin.Plugin;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using ConfigurationBuilder = TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.ConfigurationBuilder;

namespace Timex.Tests.Melradex
{
    /// <summary>
    /// A controller stand-in of its own for each test (free port, pushing events to a free server port),
    /// a data file for PluginHost, and the host's commands on the Melradex plugin.
    /// </summary>
    public abstract class MelradexFixture : IDisposable
    {
        protected readonly ControllerServer Server;
        protected readonly string DataFile = Path.GetTempFileName();
        protected readonly ushort ServerPort = (ushort) Ports.Free();

        protected MelradexFixture(uint firmwareVersion = RelevanceVersionAuditor.RelevantFirmwareVersion)
        {
            InMemoryDataStore.Default.Reset();
            File.Delete(DataFile);
            Server = new ControllerServer(new ControllerSettings { ServerIp = IPAddress.Loopback, ServerPort = ServerPort, FirmwareVersion = firmwareVersion });
        }

        /// <summary>
        /// The controller's own settings, so that an upload leaves its descriptor as it is.
        /// </summary>
        protected string PanelSettings(bool monitoring = false) => JsonConvert.SerializeObject(new
        {
            Ip = "127.0.0.1", Port = Server.Port, ServerIp = "127.0.0.1", ServerPort, ControllerNumber = 1, PushStatusInterval = 10, IsMonitoringEnabled = monitoring
        });

        /// <summary>
        /// An SDK of the test's own on the controller, to see what the plugin did.
        /// </summary>
        protected Sdk Controller => new Sdk { ConnectionProperties = new ConnectionProperties("127.0.0.1", (ushort) Server.Port, 0, 3000, 3000, 3000, 100, 2, 2) };

        public virtual void Dispose()
        {
            Server.Dispose();
            File.Delete(DataFile);
        }

        /// <summary>
        /// Adds the controller and the elements of a preset of the configuration control the way the host
        /// does: the plugin turns the control's settings into the element tree, and each element is added.
        /// </summary>
        private protected void AddPreset(ConfigurationProperties.EConfigType type, bool monitoring = false)
        {
            var connection = new ConnectionProperties { Ip = "127.0.0.1", Port = (ushort) Server.Port, RetryCount = 1 };
            var settings = JsonConvert.SerializeObject(new ConfigurationProperties { ConfigType = type, Composite = new ConfigurationBuilder(type, connection).BuildConfiguration() },
                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            var root = new MelradexPlugin().GetConfiguration(settings);
            Run("add", "-", root.Type.ToString(), root.Name, PanelSettings(monitoring));
            Run("test-connection", JsonConvert.SerializeObject(connection));
            AddChildren(root);
        }

        private void AddChildren(ConfigurationContainer parent)
        {
            foreach (var child in parent.Children)
            {
                Run("add", parent.Name, child.Type.ToString(), child.Name, child.Settings);
                AddChildren(child);
            }
        }

        protected string Run(params string[] command)
        {
            var output = new StringWriter();
            var args = new[] { typeof(MelradexPlugin).Assembly.Location, DataFile, MelradexPlugin.DeviceName }.Concat(command).ToArray();
            // Mono's WCF leaves the transaction scope of the net.pipe channel that the status job opens on the
            // thread that opened it, so each run gets a thread of its own and no later test inherits the scope.
            var code = 0;
            var run = new Thread(() => code = Program.Run(args, output));
            run.Start();
            run.Join();
            var text = string.Join("\n", output.ToString().Split('\n').Where(line => !line.StartsWith("Отсылаю") && !line.StartsWith("Принимаю")));
            return code == 0 ? text : throw new InvalidOperationException(text);
        }

        protected static ExternalSystemObjectXPO Element(UnitOfWork uow, string name)
        {
            return uow.FindObject<ExternalSystemObjectXPO>(new BinaryOperator(nameof(ExternalSystemObjectXPO.Name), name));
        }
    }
}
