/*
 * Gives each test a fresh in-memory store, a simulated terminal on a port no other fixture uses,
 * and a temporary data file. It then adds the terminal as a Device system with T&A mode and an
 * admin password and tests its connection, so every test starts from a configured system. Each Run
 * passes the plugin's assembly path, the data file and the plugin name to PluginHost's Program.Run
 * ahead of the command. Dispose unplugs the terminal and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using PluginHost;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using Ralsalio.ValsaRen.Maci;
using TallaRen.Timex.SagemPlugin.Sagem;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace Timex.Tests.Sagem
{
    /// <summary>
    /// A simulated terminal of its own for each test (T&amp;A keys 1 Arrival and 2 Departure), and a
    /// data file whose system is a Sagem terminal at its address, as PluginHost keeps it.
    /// </summary>
    public abstract class TerminalFixture : IDisposable
    {
        private static int lastPort = 11000;
        /// <summary>
        /// Interlocked.Increment hands out 11001, 11002 and so on, distinct even when fixtures are
        /// built at the same time.
        /// </summary>
        protected readonly int Port = Interlocked.Increment(ref lastPort);
        protected readonly SimulatedTerminal Terminal;
        private readonly string dataFile = Path.GetTempFileName();

        protected TerminalFixture()
        {
            InMemoryDataStore.Default.Reset();
            // GetTempFileName creates the file; deleting it at once leaves a unique path with no
            // file behind it when the first command runs.
            File.Delete(dataFile);
            Terminal = SimulatedTerminal.PlugIn("127.0.0.1", Port);
            Terminal.Parameters[SimulatedTerminal.KeyLabelPrefix + "1"] = "Arrival";
            Terminal.Parameters[SimulatedTerminal.KeyLabelPrefix + "2"] = "Departure";
            Run("add", "-", "Device", "Terminal", "{\"TAMode\":true,\"AdminPassword\":\"4321\"}");
            // Later commands pass no address, so they rely on the connection settings given here.
            Run("test-connection", ConnectionSettings);
        }

        protected string ConnectionSettings => $"{{\"Ip\":\"127.0.0.1\",\"Port\":{Port}}}";

        public virtual void Dispose()
        {
            SimulatedTerminal.Unplug("127.0.0.1", Port);
            File.Delete(dataFile);
        }

        protected (int code, string output) Run(params string[] command) => Run(new StringWriter(), command);

        protected (int code, string output) Run(StringWriter output, params string[] command)
        {
            var args = new[] { typeof(SagemPlugin).Assembly.Location, dataFile, SagemPlugin.PluginName }.Concat(command).ToArray();
            return (Program.Run(args, output), output.ToString());
        }

        protected static void AddEmployee(int pin, string name, string lastName, Fingerprint finger = null)
        {
            using (var uow = new TimexUnitOfWork())
            {
                var employee = uow.ControllerEmployees.Create();
                (employee.Pin, employee.Name, employee.LastName) = (pin, name, lastName);
                employee.SagemProps.FirstFingerWablon = finger?.SerializeFingerprint();
                uow.CommitChanges();
            }
        }

        protected static ExternalSystemObjectXPO Root(Session session)
        {
            return new XPCollection<ExternalSystemPluginXPO>(session).Single().Root;
        }
    }
}
