/*
 * Checks PatchCommand's data-fix steps on the in-memory XPO store, which is reset for each test.
 * Each test seeds objects in one unit of work, commits them and keeps their Oids. Patch then puts
 * a fresh unit of work and a lazily found operator into the command's private fields. It invokes
 * the named steps in order through reflection and commits once. A new unit of work then reloads
 * everything by Oid for the assertions. The xUnit collection "DataStore" keeps these tests from
 * running alongside other tests that use the same store.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Newtonsoft.Json;
using Ralsalio.ValsaRen.Maci;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.Patch;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using TallaRen.Timex.SDK;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.Events.Audit;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.GlobalLinks;
using TallaRen.Timex.Shared.XPO.Monitoring.SubSubWindows;
using TallaRen.Timex.Shared.XPO.Monitoring.Templates;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Shared.XPO.Source.Operator;
using Xunit;

namespace Timex.Tests.Toolset
{
    /// <summary>
    /// The patch's data fixes on a store made here. Its SQL script needs SQL Server, so the steps after it are run
    /// as InnerExecute runs them, on the patch's own unit of work.
    /// </summary>
    [Collection("DataStore")]
    public sealed class PatchTests
    {
        public PatchTests()
        {
            // Without the reset, objects left by other tests would change the counts and
            // collections checked here.
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void EveryRunBringsOperationsDevicesPermissionsEventsLayoutsFiltersAndVersionUpToDate()
        {
            // Only Oids cross from the seeding unit of work to the checking one.
            int usbDevice, usbRoot, kept, sagem, oldType, user, standard, window, filter, rule, oldLayout, newLayout, waiting;
            using (var uow = new TimexUnitOfWork())
            {
                // Patch's lazy operator field looks up the operator by this name, and queued
                // operations are attributed to it.
                new TimexOperator2XPO(uow) { Name = "Patch" };
                // A workstation under this machine's name. CurrentStation is later expected to
                // carry the build version.
                new RabochayaStanciyaXPO(uow) { ComputerName = Environment.MachineName };
                var admin = new RoleXPO(uow) { Name = "Administrators", IsAdminRole = true };
                admin.Razresheniya.Add(new RazreshenieXPO(uow) { SecModuleID = "Keri" });
                var deviceInfo = new ExternalSystemPluginInfoXPO(uow) { Name = "Device", ExternalSystemGroup = EGroup.DeviceGroup, PluginTypeIdentifier = PluginsTypeId.TimexIds[0] };
                // A device of type GetInUSBDevice with its plugin root. The patch deletes both.
                var usb = new Device1XPO(uow) { Name = "USB reader", TypeInfo = new DeviceTypeInfo1XPO(uow) { Name = "GetInUSBDevice" } };
                var keptDevice = new Device1XPO(uow) { Name = "Entrance", TypeInfo = new DeviceTypeInfo1XPO(uow) { Name = "Iface" } };
                // A device of the Sagem type. No operations are expected to be queued for it.
                var sagemDevice = new Device1XPO(uow) { Name = "Sagem", TypeInfo = new DeviceTypeInfo1XPO(uow) { Name = CommonShared.SagemTypeName } };
                var usbPlugin = new ExternalSystemPluginXPO(uow) { PluginInfo = deviceInfo, Root = new ExternalSystemObjectXPO(uow) { Name = "USB reader" } };
                var keptPlugin = new ExternalSystemPluginXPO(uow) { PluginInfo = deviceInfo, Root = new ExternalSystemObjectXPO(uow) { Name = "Entrance" } };
                // An event type that is not in ListRealtimeEvents, referenced from view settings,
                // a monitoring window and a filter. The patch removes it and fills each of these
                // with the realtime list.
                var gone = new EventTypeXPO(uow) { ID = "RemovedEventType" };
                new EventViewSettingsXPO(uow) { EventType = gone };
                var monitoringWindow = new SubSubEventsWindowXPO(uow);
                monitoringWindow.ViewSettings.Add(new SubSubEventsWindowViewSettingsXPO(uow) { EventType = gone });
                // TabTipiKorrektirovki is set both on a filter control and inside a global link's
                // JSON settings. The patch turns on the absence and event adjustment tabs in each.
                var filterControl = new FilterControlXPO(uow) { TabTipiKorrektirovki = true };
                filterControl.EventFilters.Add(new EventFilterXPO(uow) { EventType = gone });
                var userTemplate = new EventsTemplateXPO(uow) { TemplateType = EventsTemplateXPO.EType.UserTemplate };
                var standardTemplate = new EventsTemplateXPO(uow) { TemplateType = EventsTemplateXPO.EType.Standard };
                var ruleFilter = new BasePluginGlobalLinkXPO(uow) { Settings = JsonConvert.SerializeObject(new FilterSettings { TabTipiKorrektirovki = true }) };
                // The layout with the old version is removed. The one with the current version is
                // kept.
                var old = new ControlLayoutXPO(uow) { Version = "16.0.0.0" };
                var current = new ControlLayoutXPO(uow) { Version = VersionHelper.FullVersion };
                // Saved with IsDefaultLayoutSaved set and deleted after the first commit. The
                // patch still clears the flag on this deleted row.
                var operatorSettings = new TimexOperatorSettingsXPO(uow) { IsDefaultLayoutSaved = true };
                // An operation waiting for confirmation on the kept device. The patch marks it as
                // Error.
                var operation = uow.ControllerOperations.Create(OperationTypeXPO.ETypes.NewCefKey, keptDevice);
                operation.SetStatus(OperationStatusXPO.EStatus.WaitConfirm);
                // The first commit assigns Oids, so each plugin root's ElementId can then be set
                // to its device's Oid as text.
                uow.CommitChangesWithConstraint();
                operatorSettings.Delete();
                usbPlugin.Root.ElementId = usb.Oid.ToString();
                keptPlugin.Root.ElementId = keptDevice.Oid.ToString();
                uow.CommitChangesWithConstraint();
                (usbDevice, usbRoot, kept, sagem, oldType, user, standard) = (usb.Oid, usbPlugin.Root.Oid, keptDevice.Oid, sagemDevice.Oid, gone.Oid, userTemplate.Oid, standardTemplate.Oid);
                (window, filter, rule, oldLayout, newLayout, waiting) = (monitoringWindow.Oid, filterControl.Oid, ruleFilter.Oid, old.Oid, current.Oid, operation.Oid);
            }

            // RunAlwaysPatch alone brings every area checked below up to date.
            Patch("RunAlwaysPatch");

            using (var uow = new TimexUnitOfWork())
            {
                var types = new XPCollection<OperationTypeXPO>(uow).Select(item => item.Type).ToList();
                // Each OperationTypeXPO.ETypes value has exactly one stored row.
                Assert.Equal(Enum.GetValues(typeof(OperationTypeXPO.ETypes)).Cast<OperationTypeXPO.ETypes>().OrderBy(item => item), types.OrderBy(item => item));

                Gone<Device1XPO>(uow, usbDevice);
                Gone<ExternalSystemObjectXPO>(uow, usbRoot);
                Assert.Equal(new[] { "Entrance", "Sagem" }, new XPCollection<Device1XPO>(uow).Select(item => item.Name).OrderBy(item => item));
                // The ordinal comparer puts upper case before lower case (I, S, then n), hence
                // "nBio" last. The GetInUSBDevice type is gone.
                Assert.Equal(new[] { "Iface", "Inbio", "Sagem", "nBio" }, new XPCollection<DeviceTypeInfo1XPO>(uow).Select(item => item.Name).OrderBy(item => item, StringComparer.Ordinal));

                // The default role ends with only the SchedulesReport permission.
                Assert.Equal(new[] { "SchedulesReport" }, uow.ControllerRoles.GetDefaultValue().Razresheniya.Select(item => item.SecModuleID));
                // Stored time zones match the system's list in the same order.
                Assert.Equal(TimeZoneInfo.GetSystemTimeZones().Select(item => item.ToSerializedString()), new XPCollection<TimeZoneXPO>(uow).Select(item => item.SerializedTimeZone));
                Assert.Equal(3, new XPCollection<OperationStatusXPO>(uow).Count);
                Assert.Equal(Enum.GetValues(typeof(TallaRen.Timex.Shared.XPO.Source.SourceTypeXPO.eType)).Length, new XPCollection<TallaRen.Timex.Shared.XPO.Source.SourceTypeXPO>(uow).Count);

                // Expected event type IDs are the descriptions of the realtime events, sorted.
                var eventTypes = EventTypeXPO.ListRealtimeEvents.Select(item => item.Item2.Description).OrderBy(item => item).ToList();
                Gone<EventTypeXPO>(uow, oldType);
                Assert.Equal(eventTypes, new XPCollection<EventTypeXPO>(uow).Select(item => item.ID).OrderBy(item => item));
                // Window view settings are excluded, because they are also EventViewSettingsXPO
                // rows.
                Assert.Equal(eventTypes, new XPCollection<EventViewSettingsXPO>(uow).Where(item => !(item is SubSubEventsWindowViewSettingsXPO)).Select(item => item.EventType.ID).OrderBy(item => item));
                var doorOpened = EventTypeXPO.ListRealtimeEvents.Single(item => item.Item2.Description == nameof(EEventType.DoorWasOpened)).Item2;
                // The window's DoorWasOpened row takes its colour from the realtime list.
                Assert.Equal(doorOpened.Color.ToArgb(), uow.GetObjectByKey<SubSubEventsWindowXPO>(window).ViewSettings.Single(item => item.EventType.ID == doorOpened.Description).Color.ToArgb());
                Assert.Equal(eventTypes, uow.GetObjectByKey<SubSubEventsWindowXPO>(window).ViewSettings.Select(item => item.EventType.ID).OrderBy(item => item));
                var filterControl = uow.GetObjectByKey<FilterControlXPO>(filter);
                // The filter control shows every realtime type.
                Assert.Equal(eventTypes, filterControl.EventFilters.Where(item => item.Show).Select(item => item.EventType.ID).OrderBy(item => item));
                Assert.Equal(eventTypes, uow.GetObjectByKey<EventsTemplateXPO>(standard).Filter.EventFilters.Select(item => item.EventType.ID).OrderBy(item => item));
                // The standard template gets a filter with every type, and the user template gets
                // none.
                Assert.Null(uow.GetObjectByKey<EventsTemplateXPO>(user).Filter);

                Gone<ControlLayoutXPO>(uow, oldLayout);
                Assert.NotNull(uow.GetObjectByKey<ControlLayoutXPO>(newLayout));
                // SelectDeleted is needed because the settings row was deleted before the patch.
                Assert.False(new XPCollection<TimexOperatorSettingsXPO>(uow) { SelectDeleted = true }.Single().IsDefaultLayoutSaved);

                Assert.True(filterControl.TabAbsenceAdjustments && filterControl.TabEventAdjustments);
                var ruleSettings = JsonConvert.DeserializeObject<FilterSettings>(uow.GetObjectByKey<BasePluginGlobalLinkXPO>(rule).Settings);
                Assert.True(ruleSettings.TabAbsenceAdjustment && ruleSettings.TabEventAdjustments);

                // The operation left waiting for confirmation ends as Error.
                Assert.Equal(OperationStatusXPO.EStatus.Error, uow.GetObjectByKey<OperationXPO>(waiting).Status.Status);
                var queued = new XPCollection<OperationXPO>(uow).Where(item => item.Oid != waiting).ToList();
                // The kept device gets NewCefKey and NewCefKeyTechNorm. The Sagem device gets
                // nothing.
                Assert.Equal(new[] { "NewCefKey", "NewCefKeyTechNorm" }, queued.Where(item => item.Source.Oid == kept).Select(item => item.Type.Type.ToString()).OrderBy(item => item));
                Assert.DoesNotContain(queued, item => item.Source.Oid == sagem);
                Assert.Equal("Entrance", queued.Single(item => item.Type.Type == OperationTypeXPO.ETypes.UpdatePluginInformation).Source.Name);
                // Every queued operation except UpdatePluginInformation is attributed to the
                // "Patch" operator.
                Assert.All(queued.Where(item => item.Type.Type != OperationTypeXPO.ETypes.UpdatePluginInformation), item => Assert.Equal("Patch", item.Operator.Name));

                // The database version is set to 27.
                Assert.Equal(27, DatabaseVersionXPO.GetDBInfo(uow).Version);
                Assert.Equal(VersionHelper.BuildVersion, uow.ControllerRabochieStancii.CurrentStation.TimexVersion);
            }
        }

        [Fact]
        public void VersionFixesRewriteAuditValuesShiftsAndSagemPrints()
        {
            // The new value is written under the adjustment type's old name. The old value is a
            // current serialization and must come out unchanged.
            var oldAuditValue = LegacyValue(EAdjustmentType.Progul);
            var currentAuditValue = Serialization.SerializeData(DayOfWeek.Friday);
            int audit, day, blank, employee;
            using (var uow = new TimexUnitOfWork())
            {
                // Commit returns the item after committing, so its Oid is already assigned.
                audit = Commit(uow, new AuditObjectChangedEvent1XPO(uow) { BinaryNewValue = oldAuditValue, BinaryOldValue = currentAuditValue }).Oid;
                // A shift with ARGB 0 gets code D, a Transparent colour and an update time. A
                // shift with an empty name keeps an empty code and its red colour.
                day = Commit(uow, new SmenaXPO(uow) { Name = "Day", Cvet = Color.FromArgb(0) }).Oid;
                blank = Commit(uow, new SmenaXPO(uow) { Name = string.Empty, Cvet = Color.Red }).Oid;
                var worker = uow.ControllerEmployees.Create();
                // A raw template with ID 77. The patch wraps it in a serialized Fingerprint and
                // moves the ID to Pin.
                worker.SagemProps.FirstFingerWablon = new byte[] { 1, 2, 3 };
                worker.SagemProps.ID = 77;
                employee = Commit(uow, worker).Oid;
            }

            // The three steps run in this order on one unit of work.
            Patch("UpdateAuditEventChanged", "UpdateShifts", "UpdateSagemFingerprints");

            using (var uow = new TimexUnitOfWork())
            {
                var auditEvent = uow.GetObjectByKey<AuditObjectChangedEvent1XPO>(audit);
                // The legacy value now deserializes to the current enum type.
                Assert.Equal(EAdjustmentType.Progul, Serialization.DeserializeData(auditEvent.BinaryNewValue));
                Assert.Equal(currentAuditValue, auditEvent.BinaryOldValue);

                var dayShift = uow.GetObjectByKey<SmenaXPO>(day);
                Assert.Equal("D", dayShift.Code);
                Assert.Equal(Color.Transparent.ToArgb(), dayShift.Cvet.ToArgb());
                Assert.NotEqual(default(DateTime), dayShift.TimeForUpdate);
                Assert.Equal(string.Empty, uow.GetObjectByKey<SmenaXPO>(blank).Code);
                Assert.Equal(Color.Red.ToArgb(), uow.GetObjectByKey<SmenaXPO>(blank).Cvet.ToArgb());

                var worker = uow.GetObjectByKey<EmployerXPO>(employee);
                // The patched template bytes are a BinaryFormatter stream holding a Fingerprint.
                var print = (Fingerprint) new BinaryFormatter().Deserialize(new MemoryStream(worker.SagemProps.FirstFingerWablon));
                Assert.Equal(new byte[] { 1, 2, 3 }, print.Template);
                // The wrapped print records the Ansiiso format.
                Assert.Equal(BioDataFormat.Ansiiso, print.Type);
                Assert.Null(worker.SagemProps.SecondFingerWablon);
                Assert.Equal(77, worker.Pin);
            }
        }

        [Fact]
        public void LenelObjectsGetRealtimeImportInBatchesThatEnd()
        {
            using (var uow = new TimexUnitOfWork())
            {
                // The Lenel plugin is recognised by its type GUID. The "Other" plugin, with a
                // random GUID, is the control.
                var lenel = new ExternalSystemPluginXPO(uow) { PluginInfo = new ExternalSystemPluginInfoXPO(uow) { Name = "Lenel Systems", PluginTypeIdentifier = new Guid("8fe9426a-37dc-4313-9249-6751681d5250") } };
                var other = new ExternalSystemPluginXPO(uow) { PluginInfo = new ExternalSystemPluginInfoXPO(uow) { Name = "Other", PluginTypeIdentifier = Guid.NewGuid() } };
                // There are 150 objects, each with realtime import off. Every second one also has
                // service settings, and the rest have null.
                var settings = JsonConvert.SerializeObject(new { CompanyFieldName = "LOCATION", IsRealtimeImportEvents = false });
                for (var i = 0; i < 150; i++)
                    new ExternalSystemObjectXPO(uow) { Name = $"Reader {i}", Plugin = lenel, UISharedSettings = settings, ServiceSharedSettings = i % 2 == 0 ? settings : null };
                new ExternalSystemObjectXPO(uow) { Name = "Other reader", Plugin = other, UISharedSettings = settings };
                uow.CommitChangesWithConstraint();
            }

            Patch("UpdateLenelSettings");

            using (var uow = new TimexUnitOfWork())
            {
                var objects = new XPCollection<ExternalSystemObjectXPO>(uow).ToList();
                // Every Lenel object gets realtime import on and keeps its company field. Null
                // service settings may stay null.
                Assert.All(objects.Where(item => item.Name != "Other reader"), item =>
                {
                    var ui = JsonConvert.DeserializeObject<ElementSettings>(item.UISharedSettings);
                    Assert.True(ui.IsRealtimeImportEvents);
                    Assert.Equal("LOCATION", ui.CompanyFieldName);
                    Assert.True(item.ServiceSharedSettings == null || JsonConvert.DeserializeObject<ElementSettings>(item.ServiceSharedSettings).IsRealtimeImportEvents);
                });
                // The other plugin's object keeps realtime import off.
                Assert.Contains("\"IsRealtimeImportEvents\":false", objects.Single(item => item.Name == "Other reader").UISharedSettings);
            }
        }

        /// <summary>
        /// Runs the patch's steps in order on its own unit of work, as InnerExecute runs them after the script.
        /// </summary>
        private static void Patch(params string[] steps)
        {
            // The command's logger does not write to a file.
            using (var patch = new PatchCommand(null) { LoggerManager = new LoggerManager { SkipLogToFile = true } })
            {
                // The steps use this unit of work through the private "uow" field.
                var uow = new TimexUnitOfWork();
                Set(patch, "uow", uow);
                // The lazy lookup finds the "Patch" operator in that same unit of work, only when
                // a step asks for it.
                Set(patch, "operatorForOperations", new Lazy<TimexOperator2XPO>(() => uow.ControllerOperators.Collection.First(item => item.Name == "Patch")));
                foreach (var step in steps)
                {
                    Invoke(patch, step);
                }

                // All steps' changes are committed together, after the last step.
                uow.CommitChangesWithConstraint();
            }
        }

        private static void Set(PatchCommand patch, string field, object value) =>
            typeof(PatchCommand).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(patch, value);

        private static void Invoke(PatchCommand patch, string method)
        {
            try
            {
                // A reflection call wraps the step's exception in TargetInvocationException. It is
                // unwrapped so the test sees the original exception.
                typeof(PatchCommand).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(patch, null);
            }
            catch (TargetInvocationException exception)
            {
                throw exception.InnerException;
            }
        }

        private static void Gone<T>(TimexUnitOfWork uow, int oid)
            where T : XPObject
        {
            // Passes when the object is either not found or still present but marked deleted.
            Assert.True(uow.GetObjectByKey<T>(oid)?.IsDeleted ?? true, $"{typeof(T).Name} {oid} is left");
        }

        private static T Commit<T>(TimexUnitOfWork uow, T item)
        {
            // Commits every pending change in the unit of work, not only the item passed in.
            uow.CommitChangesWithConstraint();
            return item;
        }

        /// <summary>
        /// An audit value as an older version wrote it, under the adjustment type's old nested name.
        /// </summary>
        private static byte[] LegacyValue(EAdjustmentType value)
        {
            // Writes the adjustment type under an older nested type name, through the binder
            // below.
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter { Binder = new LegacyNames() }.Serialize(stream, value);
                return stream.ToArray();
            }
        }

        private sealed class LegacyNames : SerializationBinder
        {
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                // Other types keep their own names, and every type keeps its assembly.
                assemblyName = serializedType.Assembly.FullName;
                // Only EAdjustmentType is renamed to the old nested name.
                typeName = serializedType == typeof(EAdjustmentType) ? "TallaRen.Timex.Shared.XPO.TipKorrektirovkiXPO+ZaschitivatKakEnum" : serializedType.FullName;
            }

            /// <summary>
            /// Returning null leaves type lookup on reading to the formatter's default.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName) => null;
        }
    }
}
