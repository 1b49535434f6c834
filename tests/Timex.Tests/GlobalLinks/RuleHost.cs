using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger;
using TallaRen.Timex.Shared.XPO.Operation;
using Xunit;

namespace Timex.Tests.GlobalLinks
{
    /// <summary>
    /// The rule plugins (016) run by PluginHost as its command line is, on a data file that the test fills first
    /// through the XPO stand-in's store.
    /// </summary>
    [Collection("DataStore")]
    public abstract class RuleHost : IDisposable
    {
        private readonly string dataFile = Path.GetTempFileName();

        protected RuleHost()
        {
            File.Delete(this.dataFile);
            InMemoryDataStore.Default.Reset();
            InMemoryDataStore.Default.Open(this.dataFile);
            // Settings screens follow the data model on the UI thread they are made on, as in the host.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public virtual void Dispose()
        {
            InMemoryDataStore.Default.Reset();
            File.Delete(this.dataFile);
        }

        /// <summary>
        /// Stores the objects the action makes.
        /// </summary>
        protected static void Store(Action<UnitOfWork> fill)
        {
            using (var uow = new UnitOfWork())
            {
                fill(uow);
                uow.CommitChanges();
            }
        }

        protected static OperationTypeXPO Type(UnitOfWork uow, OperationTypeXPO.ETypes type)
        {
            return new XPCollection<OperationTypeXPO>(uow).FirstOrDefault(item => item.Type == type) ?? new OperationTypeXPO(uow) { Type = type };
        }

        /// <summary>
        /// The queued operations, as "type source parameter".
        /// </summary>
        protected static string[] Operations()
        {
            using (var uow = new UnitOfWork())
            {
                return new XPCollection<OperationXPO>(uow).Select(item => $"{item.Type.Type} {item.Source.Name} {item.Parameter}".TrimEnd()).OrderBy(item => item).ToArray();
            }
        }

        protected string Run(params string[] arguments)
        {
            var output = new StringWriter();
            var code = PluginHost.Program.Run(new[] { typeof(OverstayGeneralManager).Assembly.Location, this.dataFile }.Concat(arguments).ToArray(), output);
            Assert.True(code == 0, output.ToString());
            return output.ToString().Trim();
        }
    }
}
