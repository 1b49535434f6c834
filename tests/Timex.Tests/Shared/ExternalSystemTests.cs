/*
 * Exercises external system objects, their plugins and their plugin info against the in-memory XPO
 * store, which the constructor resets before each test. Objects are built in one UnitOfWork,
 * committed, and reloaded in another to check what persisted. The tests cover four areas:
 * synchronization status from comparing UI and service settings, the newest operation kept as
 * LastOperation, the parent/child tree with its plugin and supported commands, and change stamps
 * on plugins. Start is the fixed time the operation and stamp times are offset from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// External system objects, their plugins and plugin information on the XPO store.
    /// </summary>
    [Collection("DataStore")]
    public class ExternalSystemTests
    {
        private static readonly DateTime Start = new DateTime(2021, 3, 1, 10, 0, 0);

        public ExternalSystemTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void SynchronizationStatusComparesTheUiSettingsWithTheServiceSettings()
        {
            using (var uow = new UnitOfWork())
            {
                // The source type is committed first, and the new system object is expected to
                // pick it up as its SourceType.
                new SourceTypeXPO(uow) { Type = SourceTypeXPO.eType.ExternalSystem };
                uow.CommitChanges();
                var system = new ExternalSystemObjectXPO(uow) { SynchronizationStatus = ESynchronizationStatus.Added };
                Assert.Equal(SourceTypeXPO.eType.ExternalSystem, system.SourceType.Type);
                Assert.NotNull(system.ServiceSettings);

                // Differing UI and service strings give NeedSynchronization, and equal strings
                // give Synchronized.
                system.UISharedSettings = "{\"Ip\":\"127.0.0.1\"}";
                Assert.Equal(ESynchronizationStatus.NeedSynchronization, system.SynchronizationStatus);
                system.ServiceSharedSettings = "{\"Ip\":\"127.0.0.1\"}";
                Assert.Equal(ESynchronizationStatus.Synchronized, system.SynchronizationStatus);
                system.UISharedSettings = "{\"Ip\":\"127.0.0.2\"}";
                Assert.Equal(ESynchronizationStatus.NeedSynchronization, system.SynchronizationStatus);
                // Once the status is Error, making the settings equal again leaves it at Error,
                // and Error survives the reload.
                system.SynchronizationStatus = ESynchronizationStatus.Error;
                system.ServiceSharedSettings = "{\"Ip\":\"127.0.0.2\"}";
                Assert.Equal(ESynchronizationStatus.Error, system.SynchronizationStatus);
                uow.CommitChanges();
            }

            using (var uow = new UnitOfWork())
            {
                var system = new XPCollection<ExternalSystemObjectXPO>(uow).Single();
                Assert.Equal(ESynchronizationStatus.Error, system.SynchronizationStatus);
                Assert.Equal("{\"Ip\":\"127.0.0.2\"}", system.UISharedSettings);
            }
        }

        [Fact]
        public void LastOperationIsTheNewestOperationOfTheSystem()
        {
            using (var uow = new UnitOfWork())
            {
                var system = new ExternalSystemObjectXPO(uow) { Name = "Panel" };
                var other = new ExternalSystemObjectXPO(uow);
                // The other system's operation at +1h is the newest overall. LastOperation must
                // therefore be chosen per system, giving +30min for this one.
                new OperationXPO(uow) { ExternalSystemObject = system, ChangingTime = Start };
                new OperationXPO(uow) { ExternalSystemObject = system, ChangingTime = Start.AddMinutes(30) };
                new OperationXPO(uow) { ExternalSystemObject = other, ChangingTime = Start.AddHours(1) };
                uow.CommitChanges();
            }

            using (var uow = new UnitOfWork())
            {
                var system = uow.FindObject<ExternalSystemObjectXPO>(new DevExpress.Data.Filtering.BinaryOperator("Name", "Panel"));
                Assert.Equal(Start.AddMinutes(30), system.LastOperation.ChangingTime);

                // UpdateLatestOperation ignores an operation older than the current one (+10 is
                // before +30) and takes a newer one (+40).
                var older = new OperationXPO(uow) { ExternalSystemObject = system, ChangingTime = Start.AddMinutes(10) };
                system.UpdateLatestOperation(older);
                Assert.Equal(Start.AddMinutes(30), system.LastOperation.ChangingTime);
                var newer = new OperationXPO(uow) { ExternalSystemObject = system, ChangingTime = Start.AddMinutes(40) };
                system.UpdateLatestOperation(newer);
                Assert.Same(newer, system.LastOperation);
            }
        }

        [Fact]
        public void ChildrenPluginAndSupportedCommandsFollowTheTree()
        {
            int parentOid;
            using (var uow = new UnitOfWork())
            {
                var parent = new ExternalSystemObjectXPO(uow) { Name = "Panel", Type = EType.AccessControlPanel };
                var child = new ExternalSystemObjectXPO(uow) { Name = "Door 1", Type = EType.AccessPoint, Parent = parent };
                // The plugin is assigned on the child, while its Root points to the parent.
                child.Plugin = new ExternalSystemPluginXPO(uow) { Root = parent };
                // Setting the child's Parent already fills parent.Children inside the session, and
                // ParentDeviceNameV reads the parent's Name.
                Assert.Same(child, parent.Children.Single());
                Assert.Equal("Panel", child.ParentDeviceNameV);
                uow.CommitChanges();
                parentOid = parent.Oid;
            }

            using (var uow = new UnitOfWork())
            {
                var parent = uow.GetObjectByKey<ExternalSystemObjectXPO>(parentOid);
                var child = parent.Children.Single();
                Assert.Equal(("Door 1", EType.AccessPoint), (child.Name, child.Type));
                Assert.Same(parent, child.Parent);

                // On a freshly loaded, unchanged parent the stamp stays at default(DateTime).
                // After a supported command is added, the same call stamps Start.
                parent.SetChangingTimeIfNeed(Start);
                Assert.Equal(new DateTime(), parent.TimeForUpdate);
                var openDoor = new OperationTypeXPO(uow);
                // The supported-commands link is many-to-many: adding on one side fills
                // ExternalSupportedObjects on the other.
                parent.SupportedCommands.Add(openDoor);
                Assert.Same(parent, openDoor.ExternalSupportedObjects.Single());
                parent.SetChangingTimeIfNeed(Start);
                Assert.Equal(Start, parent.TimeForUpdate);
                uow.CommitChanges();
            }

            using (var uow = new UnitOfWork())
                Assert.Single(uow.GetObjectByKey<ExternalSystemObjectXPO>(parentOid).SupportedCommands);
        }

        [Fact]
        public void PluginStampsUiAndServiceChangesApartAndItsInfoReportsTheGroupByName()
        {
            using (var uow = new UnitOfWork())
            {
                var plugin = new ExternalSystemPluginXPO(uow);
                Assert.Equal(SharedStatic.MinUnixDateTime, plugin.ServiceInfo.LastEventTime);
                // On a new plugin, the first stamp sets both TimeForUpdate and
                // TimeForServiceUpdate.
                plugin.SetChangingTimeIfNeed(Start);
                Assert.Equal((Start, Start), (plugin.TimeForUpdate, plugin.TimeForServiceUpdate));

                // With UpdatedForService set, the +1 day stamp moves only TimeForServiceUpdate.
                // After ConnectionSettings changes, the +2 day stamp moves both.
                plugin.UpdatedForService = true;
                plugin.SetChangingTimeIfNeed(Start.AddDays(1));
                Assert.Equal((Start, Start.AddDays(1)), (plugin.TimeForUpdate, plugin.TimeForServiceUpdate));
                plugin.ConnectionSettings = "{}";
                plugin.SetChangingTimeIfNeed(Start.AddDays(2));
                Assert.Equal((Start.AddDays(2), Start.AddDays(2)), (plugin.TimeForUpdate, plugin.TimeForServiceUpdate));

                var info = new ExternalSystemPluginInfoXPO(uow) { Name = "Melradex", PluginTypeIdentifier = Guid.NewGuid() };
                var changes = new List<string>();
                // The handler records each Changed raise, and exactly one arrives, named
                // ExternalSystemGroup.
                info.Changed += (sender, e) => changes.Add(e.PropertyName);
                info.ExternalSystemGroup = EGroup.Controller;
                Assert.Equal(new[] { nameof(ExternalSystemPluginInfoXPO.ExternalSystemGroup) }, changes);
                plugin.PluginInfo = info;
                uow.CommitChanges();
            }

            using (var uow = new UnitOfWork())
                Assert.Equal(EGroup.Controller, new XPCollection<ExternalSystemPluginXPO>(uow).Single().PluginInfo.ExternalSystemGroup);
        }
    }
}
