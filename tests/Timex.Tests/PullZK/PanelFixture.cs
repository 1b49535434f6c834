/*
 * Sets up each PullZK test class with one shared starting state. The shared XPO store gets two
 * default time zones and two employees. The plugin gets connection settings that point at a
 * PanelServer of the fixture's own, and a three-level element tree (panel, door, reader) is built,
 * filled by the plugin and mirrored in the store. Tests then drive the elements through `Panel_`
 * and `Door.Element` and read the results back from `Panel`. `Lifetime` supplies a never-cancelled
 * context, and `Dispose` shuts down the plugin before the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Newtonsoft.Json;
using PullPanel;
using TallaRen.Timex.PullZKPlugin.Plugin;
using TallaRen.Timex.PullZKPlugin.Plugin.Elements;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using Xunit;

namespace Timex.Tests.PullZK
{
    /// <summary>
    /// A panel stand-in of its own on a free port, a data store with the two default time zones
    /// and two employees (PIN 1, card 100, with an access level; PIN 2, card 200, without), and
    /// the panel's elements as the plugin makes them: the panel with door 1 and its reader.
    /// </summary>
    [Collection("DataStore")]
    public abstract class PanelFixture : IDisposable
    {
        /// <summary>
        /// Built with port 0; the port it actually listens on is read later through `Panel.Port` by
        /// `ConnectionSettings` and by tests.
        /// </summary>
        protected readonly PanelServer Panel = new PanelServer(0);
        internal readonly PullZkPlugin Plugin = new PullZkPlugin();
        internal readonly Container Root;
        internal readonly Container Door;

        /// <summary>
        /// xUnit's `Collection("DataStore")` keeps these classes from running in parallel, because
        /// every one resets and fills the same `InMemoryDataStore.Default`.
        /// </summary>
        protected PanelFixture()
        {
            InMemoryDataStore.Default.Reset();
            using (var uow = new UnitOfWork())
            {
                new LogicalTimeZoneXPO(uow) { Name = "Always", TimeZoneType = EDefaultTimeZoneType.Always };
                new LogicalTimeZoneXPO(uow) { Name = "Never", TimeZoneType = EDefaultTimeZoneType.Never };
                // Only the PIN 1 employee gets an access level, so a full upload is expected to
                // produce exactly one `userauthorize` row, for PIN 1 at door 1.
                new EmployerXPO(uow) { Pin = 1, CardNumber = 100, LastName = "Ivanov" }.AccessLevels.Add(new UrovenDostupaXPO(uow));
                new EmployerXPO(uow) { Pin = 2, CardNumber = 200, LastName = "Petrov" };
                // The employees and zones must be committed before the plugin reads the store
                // during `FillElements` or a later upload.
                uow.CommitChanges();
            }

            Plugin.SetConnectionSettings(ConnectionSettings);
            // The tree is built bottom-up: each child is passed through the `params` argument of
            // its parent's constructor, so the reader must exist before the door and the door
            // before the panel.
            var reader = new Container(EType.Reader, "reader", "Reader 1", JsonConvert.SerializeObject(new ReaderProperties { Number = 1, IdentificationMode = TallaRen.Timex.EIdentificationMode.Card }));
            Door = new Container(EType.AccessPoint, "door", "Door 1", JsonConvert.SerializeObject(new AccessPointProperties { Number = 1, DoorUnlockTimeout = 5 }), reader);
            Root = new Container(EType.AccessControlPanel, "panel", "Panel", "{}", Door);
            using (var uow = new UnitOfWork())
            {
                // Each container gets a stored object with the same `Id`, `Type` and `Name`, so
                // the store holds a row for every element of the tree.
                new[] { Root, Door, reader }.ToList().ForEach(item => new ExternalSystemObjectXPO(uow) { ID = item.Id, Type = item.Type, Name = item.Name });
                uow.CommitChanges();
            }

            // Sets `Element` on the containers; `Panel_` and `Door.Element` hold values only after
            // this call.
            Plugin.FillElements(Root);
        }

        protected string ConnectionSettings => $"{{\"Ip\":\"127.0.0.1\",\"Port\":{Panel.Port},\"ConnectionType\":1}}";

        internal DeviceElement Panel_ => (DeviceElement)Root.Element;

        /// <summary>
        /// A new instance on each read, so the `Reports` of one call never carry into another.
        /// </summary>
        protected static Lifetime Lifetime => new Lifetime();

        /// <summary>
        /// Virtual so a subclass can delete its own files after this base cleanup.
        /// </summary>
        public virtual void Dispose()
        {
            Plugin.Dispose();
            Panel.Dispose();
        }
    }

    /// <summary>
    /// A minimal `IElementContainer` for tests; every instance gets a fresh GUID as `Id`, while
    /// `ElementId` is the fixed text given to the constructor.
    /// </summary>
    internal sealed class Container : IElementContainer
    {
        public Container(EType type, string elementId, string name, string settings, params Container[] children)
        {
            (Type, ElementId, Name, Settings, Children) = (type, elementId, name, settings, children.ToList());
        }

        public string Id { get; } = Guid.NewGuid().ToString();

        public string ElementId { get; }

        public string Name { get; }

        public EType Type { get; }

        public IElement Element { get; set; }

        public string Settings { get; set; }

        public string ServiceSettings => null;

        /// <summary>
        /// Tests set this to `Synchronized` before `SynchronizeConfiguration` so that only changes
        /// are expected to be sent.
        /// </summary>
        public ESynchronizationStatus SynchronizationStatus { get; set; } = ESynchronizationStatus.NotConfigured;

        public List<Container> Children { get; }

        /// <summary>
        /// The explicit interface member exposes the same list, so children added to `Children` are
        /// seen through the interface too.
        /// </summary>
        IEnumerable<IElementContainer> IElementContainer.Children => Children;
    }

    /// <summary>
    /// One object serves as lifetime, canceler and progress sink; it never reports cancellation.
    /// </summary>
    public sealed class Lifetime : ILifetimeInfo, ICanceler, IProgress<int>
    {
        public List<int> Reports { get; } = new List<int>();

        public ICanceler Canceler => this;

        public IProgress<int> Progress => this;

        public bool IsCancellationRequested => false;

        public void ThrowIfCancellationRequested()
        {
        }

        /// <summary>
        /// The timeout overload only sleeps for the given time, so code that waits through it
        /// really waits.
        /// </summary>
        public void ThrowIfCancellationRequested(int millisecondsTimeout)
        {
            System.Threading.Thread.Sleep(millisecondsTimeout);
        }

        public void Report(int value) => Reports.Add(value);
    }
}
