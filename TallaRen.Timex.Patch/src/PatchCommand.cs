/*
 * Upgrades an existing Timex database in one pass: a fixed SQL script runs first, then the
 * database is initialised and the XPO schema is updated, and a single unit of work then carries
 * the data patches. Execute wraps InnerExecute in task logging, and each patch step goes through
 * RunSimpleAction, which logs an operation, runs the step and commits. The steps that must run on
 * every upgrade (RunAlwaysPatch) come before the steps for this version (UpdateCurrentVersion).
 * Large tables are rewritten through BatchingUpdate, which commits after every page. All steps
 * share the uow field and the lazily resolved "Patch" operator, so uow must exist before any step
 * runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Ralsalio.ValsaRen.Maci;
using Newtonsoft.Json;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Database;
using TallaRen.Timex.Common.Hash;
using TallaRen.Timex.Common.Monitoring.Templates;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Common.Others.OperationsWithExecuteOnService;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using TallaRen.Timex.SDK;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.Events.Audit;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.GlobalLinks;
using TallaRen.Timex.Shared.XPO.Monitoring.SubSubWindows;
using TallaRen.Timex.Shared.XPO.Monitoring.Templates;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Shared.XPO.Source.Operator;
using MaciDataFormatType = Ralsalio.ValsaRen.Maci.BioDataFormat;
using DeviceTypeInfo1XPO = TallaRen.Timex.Shared.XPO.Source.Devices.DeviceTypeInfo1XPO;
using ExternalSystem = TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.Patch
{
    /// <summary>
    /// Holds the connection settings and the unit of work for one patch run; Dispose releases the
    /// unit of work created by Execute.
    /// </summary>
    internal sealed class PatchCommand : ICommand, IDisposable
    {
        /// <summary>
        /// Supplies the connection string for the raw SQL script and the target for
        /// TimexDatabaseInit.
        /// </summary>
        private readonly ConnectionProperties connProp;
        /// <summary>
        /// Resolved on first use only, so the lookup of the "Patch" operator happens after the
        /// schema and data setup; ClearOperations is the only step that reads it.
        /// </summary>
        private Lazy<TimexOperator2XPO> operatorForOperations;
        /// <summary>
        /// Created in InnerExecute and shared by every step; it stays null if InnerExecute fails
        /// before that point.
        /// </summary>
        private TimexUnitOfWork uow;

        public PatchCommand(ConnectionProperties connProp)
        {
            this.connProp = connProp;
        }

        /// <summary>
        /// Has no default and the getter is private; the caller must set it before Execute, since
        /// every step logs through it.
        /// </summary>
        public LoggerManager LoggerManager { private get; set; }

        /// <summary>
        /// The inner try records success or failure on the logged task and always closes it; the
        /// outer try catches anything thrown by the logging itself, such as a LoggerManager that
        /// was never set, so Execute itself does not rethrow.
        /// </summary>
        public void Execute()
        {
            try
            {
                LoggerManager.LogTaskStart(ResManager.GetString("Patch"), "Patch");

                try
                {
                    InnerExecute();
                    LoggerManager.LogTaskSucceeded();
                }
                catch (Exception ex)
                {
                    ex.Log();
                    LoggerManager.AppendErrorComment(ex.Message);
                    // A failure is recorded with the exception message as the error comment and a
                    // count of 0.
                    LoggerManager.LogTaskFailed(0);
                }
                finally
                {
                    LoggerManager.LogTaskClose();
                }
            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }

        public void Dispose()
        {
            // The null-conditional call covers a Dispose with no Execute, or an InnerExecute that
            // failed before the unit of work was created.
            uow?.Dispose();
        }

        /// <summary>
        /// The order matters: the SQL script drops and adds columns before the XPO schema update
        /// runs, so later steps can write to the new columns (for example SmenaXPO.Code and
        /// FilterControlXPO.TabEventAdjustments).
        /// </summary>
        private void InnerExecute()
        {
            RunScript();
            new TimexDatabaseInit { ConnectionProperty = connProp }.InitSqlDatabase();
            TimexDatabase.UpdateSchema();

            // The unit of work is created only after the schema update, so the objects it loads
            // match the patched tables.
            uow = new TimexUnitOfWork();

            // Enumerable.First throws if no operator named "Patch" exists; because of the Lazy,
            // that happens only when ClearOperations first reads the value.
            operatorForOperations = new Lazy<TimexOperator2XPO>(() => uow.ControllerOperators.Collection.First(item => item.Name == "Patch"));
            RunAlwaysPatch();
            UpdateCurrentVersion();

            // Commits what is still pending after the last RunSimpleAction, mostly nothing,
            // because every step already commits.
            uow.CommitChangesWithConstraint();
        }

        /// <summary>
        /// Runs the data conversions for this version; each conversion commits separately, so a
        /// failure leaves the earlier conversions in place.
        /// </summary>
        private void UpdateCurrentVersion()
        {
            RunSimpleAction("Обновляю события типа 'Аудит - изменение объекта'", UpdateAuditEventChanged);
            RunSimpleAction("Обновляю смены", UpdateShifts);
            RunSimpleAction("Обновляю отпечатки Sagem", UpdateSagemFingerprints);
            RunSimpleAction("Обновляю настройки подключения", UpdateDatabaseCreationTime);
            RunSimpleAction("Обновляю настройки Lenel", UpdateLenelSettings);
        }

        /// <summary>
        /// Rewrites the shared service and UI settings of every external system object whose plugin
        /// type identifier equals the given string, including deleted objects, in pages of 100.
        /// </summary>
        private void UpdateLenelSettings()
        {
            var pluginProp = ExpressionHelper.GetPropertyPath<ExternalSystemObjectXPO>(item => item.Plugin.PluginInfo.PluginTypeIdentifier);
            BatchingUpdate<ExternalSystemObjectXPO>(item =>
            {
                item.ServiceSharedSettings = UpdateSettings(item.ServiceSharedSettings);
                item.UISharedSettings = UpdateSettings(item.UISharedSettings);
            }, new BinaryOperator(pluginProp, "8fe9426a-37dc-4313-9249-6751681d5250"), true, 100);
        }

        /// <summary>
        /// Empty or null JSON is returned unchanged. Otherwise the JSON is loaded over a fresh
        /// ElementSettings, IsRealtimeImportEvents is forced to true, and the object is serialised
        /// again, so every value already in the JSON is kept and only that one flag changes.
        /// </summary>
        private static string UpdateSettings( string jsonSettings)
        {
            if (string.IsNullOrEmpty(jsonSettings))
                return jsonSettings;

            var sett = new ElementSettings();
            JsonConvert.PopulateObject(jsonSettings, sett);
            sett.IsRealtimeImportEvents = true;
            return JsonConvert.SerializeObject(sett);
        }

        /// <summary>
        /// Compares the creation time of the "Scheduler" database user, as a Ticks string, with the
        /// third '_'-separated field of the decrypted database id. The scheduler operator is
        /// rebuilt when decryption returns null or when the two values differ.
        /// </summary>
        private void UpdateDatabaseCreationTime()
        {
            var creationTime = TimexDatabase.GetUserCreationDate(uow, "Scheduler").Ticks.ToString();
            var encrypted = Encryptor.Decrypt(uow.GetDatabaseId(), "DATABASE_ID_KEY_PLACEHOLDER", false);
            if (encrypted == null)
            {
                TimexDatabase.UpdateSchedulerOperator(uow);
            }
            else
            {
                // With a decrypted id such as "x_y_637000000000000000", properties[2] is
                // "637000000000000000". A value with fewer than three fields throws
                // IndexOutOfRangeException here.
                var properties = encrypted.Split('_');
                var oldCreationTime = properties[2];
                if (creationTime != oldCreationTime)
                {
                    TimexDatabase.UpdateSchedulerOperator(uow);
                }
            }
        }

        /// <summary>
        /// Only employers with at least one stored template are selected, and deleted ones are
        /// skipped. Skip paging stays valid because a non-null template stays non-null after
        /// conversion.
        /// </summary>
        private void UpdateSagemFingerprints()
        {
            BatchingUpdate<EmployerXPO>(item =>
            {
                item.SagemProps.FirstFingerWablon = ConvertFingerprint(item.SagemProps.FirstFingerWablon);
                item.SagemProps.SecondFingerWablon = ConvertFingerprint(item.SagemProps.SecondFingerWablon);
                // The Sagem ID, when present, is copied into Pin as an int.
                if (item.SagemProps.ID.HasValue)
                    item.Pin = (int)item.SagemProps.ID.Value;
            }, CriteriaOperator.Parse($"{ExpressionHelper.GetPropertyPath<EmployerXPO>(item => item.SagemProps.FirstFingerWablon)} is not null or {ExpressionHelper.GetPropertyPath<EmployerXPO>(item => item.SagemProps.SecondFingerWablon)} is not null"), false);
        }

        /// <summary>
        /// Wraps raw template bytes in a Fingerprint tagged as the Ansiiso format and returns the
        /// BinaryFormatter bytes of that object; null input stays null. The Simple assembly style
        /// writes assembly names without version details.
        /// </summary>
        private static byte[] ConvertFingerprint(byte[] fingerprint)
        {
            if (fingerprint == null)
                return null;

            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
            {
                AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple
            };

            using (var memoryStream = new MemoryStream())
            {
                formatter.Serialize(memoryStream,
                    new Fingerprint { Template = fingerprint, Type = MaciDataFormatType.Ansiiso });
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Reads only non-deleted shifts, the XPCollection default, and commits once at the end
        /// instead of in pages.
        /// </summary>
        private void UpdateShifts()
        {
            new XPCollection<SmenaXPO>(uow).ForEach(
                item =>
                {
                    item.TimeForUpdate = CommonShared.GetServerUTC(uow);
                    // The code becomes the first character of the name; string.Empty is the
                    // fallback value and the exception goes to the logging callback, for example
                    // when an empty name makes Substring(0, 1) throw.
                    item.Code = item.Name.SafelyGetValue(name => name.Substring(0, 1), string.Empty, ex => ex.Log());
                    // ToArgb() is 0 only for alpha 0 and RGB 0 (Color.Empty, for example); such
                    // colours become Color.Transparent, whose ARGB value is 0x00FFFFFF rather than
                    // 0.
                    if (item.Cvet.ToArgb() == 0)
                        item.Cvet = Color.Transparent;
                });

            uow.CommitChangesWithConstraint();
        }

        /// <summary>
        /// Re-encodes the old and new binary values of audit change events, including deleted ones,
        /// in pages of 1000. One formatter with the custom Binder is built once and reused for
        /// every row.
        /// </summary>
        private void UpdateAuditEventChanged()
        {
            var formatterWithBinder = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
            {
                Binder = new Binder()
            };
            BatchingUpdate<AuditObjectChangedEvent1XPO>(item =>
            {
                item.BinaryNewValue = GetPatchedBinaryValue(formatterWithBinder, item.BinaryNewValue);
                item.BinaryOldValue = GetPatchedBinaryValue(formatterWithBinder, item.BinaryOldValue);
            });
        }

        /// <summary>
        /// Bytes that Serialization.DeserializeData can already read are returned as they are. Only
        /// a SerializationException triggers the fallback: the bytes are read through the Binder
        /// formatter and written back with Serialization.SerializeData. Any other exception type
        /// propagates and fails the step.
        /// </summary>
        private static byte[] GetPatchedBinaryValue(System.Runtime.Serialization.IFormatter formatterWithBinder, byte[] binaryValue)
        {
            if (binaryValue == null)
                return null;
            try
            {
                Serialization.DeserializeData(binaryValue);
                return binaryValue;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return Serialization.SerializeData(formatterWithBinder.Deserialize(new MemoryStream(binaryValue)));
            }
        }

        /// <summary>
        /// Pages through T ordered by Oid descending, runs updateAction on each object and commits
        /// after each page. The loop continues while a page comes back full: with batchSize 100 and
        /// 250 rows it reads 100, 100 and 50 and stops; with exactly 200 rows a third, empty read
        /// ends it.
        /// </summary>
        private void BatchingUpdate<T>(Action<T> updateAction, CriteriaOperator criteria = null,
            bool selectDeleted = true, int batchSize = 1000, bool useSkip = true)
            where T : XPObject
        {
            var iter = 0;
            // Starts equal to batchSize so the first page is always read.
            var processed = batchSize;
            while (batchSize == processed)
            {
                var col = new XPCollection<T>(uow)
                {
                    Criteria = criteria,
                    SelectDeleted = selectDeleted,
                    Sorting = new SortingCollection(new SortProperty("Oid", SortingDirection.Descending)),
                    SkipReturnedObjects = useSkip ? iter * batchSize : 0,
                    TopReturnedObjects = batchSize
                };
                col.ForEach(updateAction);
                processed = col.Count;
                // Committing per page keeps the number of changed objects held in the unit of work
                // at one page.
                uow.CommitChangesWithConstraint();
                iter++;
            }
        }

        /// <summary>
        /// Wraps one step in a logged operation with a single counted unit and commits its changes
        /// before the counter moves. An exception skips the counter and the close, and propagates
        /// to Execute.
        /// </summary>
        private void RunSimpleAction(string description, Action updateAction)
        {
            LoggerManager.LogOperationStart(description, 1);
            updateAction();
            uow.CommitChangesWithConstraint();
            LoggerManager.IncCounter(1);
            LoggerManager.LogOperationClose();
        }

        /// <summary>
        /// Creates the operation type only when Find returns null, so repeated runs create no
        /// duplicates.
        /// </summary>
        private void CreateOperationTypeIfNeed(OperationTypeXPO.ETypes type)
        {
            if (uow.ControllerOperationTypes.Find(type) == null)
            {
                uow.ControllerOperationTypes.Create(type);
            }
        }

        /// <summary>
        /// Ensures a row exists for each non-obsolete enum value. For obsolete values, references
        /// from external systems and scoreboard cells are removed, but the type rows themselves are
        /// not deleted here.
        /// </summary>
        private void UpdateOperationsTypes()
        {
            var validOperationTypes = LinqEx.GetEnumNotObsoleteValues<OperationTypeXPO.ETypes>();
            foreach (var operationType in validOperationTypes)
            {
                CreateOperationTypeIfNeed(operationType);
            }

            var obsoleteOperationTypes = CommonStatic.GetObsoleteEnumValues(typeof(OperationTypeXPO.ETypes)).Cast<OperationTypeXPO.ETypes>();

            obsoleteOperationTypes.ForEach(ClearOperationAssociation);
        }

        /// <summary>
        /// Steps that run on every upgrade. The GetInUSBDevice type info is deleted before
        /// DeleteDevicesWithDeleteTypeInfo runs, so the devices that use it are removed in that
        /// next step.
        /// </summary>
        private void RunAlwaysPatch()
        {
            RunSimpleAction("Обновляю типы операций", UpdateOperationsTypes);
            RunSimpleAction("Изменяю свойства TypeInfo устройств", () => TimexDatabase.CreateTypeSettings(uow));
            RunSimpleAction("Удаляю устаревшие TypeInfo устройств", () =>
            {
                new XPCollection<DeviceTypeInfo1XPO>(uow).Where(item => DeviceTypeInfo1XPO.GetEnumName(item.Name) == DeviceTypeInfo1XPO.eNames.GetInUSBDevice)
                    .ToList()
                    .ForEach(item => item.Delete());
            });
            RunSimpleAction("Удаляю устройства с удаленными TypeInfo", DeleteDevicesWithDeleteTypeInfo);
            RunSimpleAction("Создаю новые разрешения", SetupRestrictions);
            RunSimpleAction("Удаляю разрешения", RemoveRestrictions);
            // These three calls bypass RunSimpleAction, so they are neither logged nor committed
            // here; the next step's commit persists them.
            TimexDatabase.UpdateTimeZones(uow);
            TimexDatabase.CreateOperationStatuses(uow);
            TimexDatabase.CreateSourceTypes(uow);
            RunSimpleAction("Создаю новые типы событий", AddNewRealtimeEvents);
            RunSimpleAction("Обновляю настройки операторов", RemoveOldLayouts);
            RunSimpleAction("Обновляю прошивки", FirmwaresUpdateManager.UpdateFirmwaresFromDefaultPackage);
            RunSimpleAction("Обновляю фильтры", UpdateFilters);
            // Not wrapped in RunSimpleAction because ClearOperations commits by itself; it is also
            // the step that first reads the lazily resolved "Patch" operator.
            ClearOperations();
            RunSimpleAction("Обновляю служебные поля", () => CommonStatic.SetNullUpdateProperties(uow));

            // The version number and build are changed in memory only; the commits in
            // UpdateCurrentVersion and InnerExecute persist them.
            var dbInvormation = DatabaseVersionXPO.GetDBInfo(uow);
            dbInvormation.Version = 27;
            dbInvormation.Build = VersionHelper.Build;
            uow.ControllerRabochieStancii.CurrentStation.TimexVersion = VersionHelper.BuildVersion;
        }

        /// <summary>
        /// Copies the existing TabTipiKorrektirovki flag into the two new tab flags of every filter
        /// control. Global link settings that are non-deleted, non-empty and have that flag set get
        /// both new flags set to true.
        /// </summary>
        private void UpdateFilters()
        {
            uow.ControllerFilters.Collection.ForEach(item => { item.TabEventAdjustments = item.TabAbsenceAdjustments = item.TabTipiKorrektirovki; });

            new XPCollection<BasePluginGlobalLinkXPO>(uow) { Criteria = SharedStatic.IsNotDeletedCriteria() }
                .Where(item => !string.IsNullOrEmpty(item.Settings)).ForEach(item =>
                {
                    var newSettings = Common.Others.Extensions.SafeJsonDeserialize<FilterSettings>(item.Settings);
                    // Settings that cannot be deserialised (null result) or that have
                    // TabTipiKorrektirovki off are left unchanged.
                    if (newSettings == null || !newSettings.TabTipiKorrektirovki)
                        return;
                    newSettings.TabEventAdjustments = newSettings.TabAbsenceAdjustment = true;
                    item.Settings = JsonConvert.SerializeObject(newSettings);
                });
        }

        /// <summary>
        /// For every non-Sagem device whose type info is deleted, the device is deleted, along with
        /// the Timex device plugin whose root ElementId equals the device Oid in string form, if
        /// there is one.
        /// </summary>
        private void DeleteDevicesWithDeleteTypeInfo()
        {
            var deviceCollection = new XPCollection<Device1XPO>(uow) { Criteria = CommonShared.IsNotSagemCriteria() };
            // ToList takes a snapshot first, so deletions during the loop do not change the
            // sequence being enumerated.
            deviceCollection.Where(item => item.TypeInfo.IsDeleted).ToList()
                .ForEach(device =>
                {
                    DeleteDeviceOnServiceCommand.DeleteDevice(uow, device.Oid);
                    var devicePlugin = uow.ControllerExternalSystemPlugin.Collection.FirstOrDefault(
                        plugin => plugin.PluginInfo.IsTimexDevicePlugin() && plugin.Root.ElementId == device.Oid.ToString());
                    if (devicePlugin == null)
                        return;
                    devicePlugin.Do(
                        plugin2 =>
                        {
                            DeleteExternalSystemOnServiceCommand.DeleteExternalSystem(uow, plugin2.Root.Oid, false);
                        });
                });
        }

        /// <summary>
        /// Moves every New or WaitConfirm operation, including deleted ones, to Error, then queues
        /// new key operations for every non-Sagem device and plugin information updates, and
        /// commits once at the end.
        /// </summary>
        private void ClearOperations()
        {
            var status = ExpressionHelper.GetPropertyPath<OperationXPO>(item => item.Status.Status);
            // Skip paging is off because rows set to Error leave the criteria, so each page of up
            // to 100000 rows again starts at the first row still pending.
            BatchingUpdate<OperationXPO>(item => item.SetStatus(OperationStatusXPO.EStatus.Error), new BinaryOperator(status, OperationStatusXPO.EStatus.New) |
                                                                                                   new BinaryOperator(status, OperationStatusXPO.EStatus.WaitConfirm), true, 100000, false);

            var collection = new XPCollection<Device1XPO> { Session = uow, Criteria = CommonShared.IsNotSagemCriteria() };
            collection.ForEach(dev =>
            {
                // Each device gets both a NewCefKey and a NewCefKeyTechNorm operation, both issued
                // by the "Patch" operator.
                uow.ControllerOperations.Create(OperationTypeXPO.ETypes.NewCefKey, dev, operatorForOperations.Value, null);
                uow.ControllerOperations.Create(OperationTypeXPO.ETypes.NewCefKeyTechNorm, dev, operatorForOperations.Value, null);
            });

            // Looks for the plugin info named "Device" in the device group whose type identifier
            // is one of PluginsTypeId.TimexIds; FindObject returns null when none matches.
            var anyDeviceTypeInfo = uow.FindObject<ExternalSystemPluginInfoXPO>(new BinaryOperator(ExpressionHelper.GetPropertyPath<ExternalSystemPluginInfoXPO>(item => item.Name), "Device") & new BinaryOperator(ExpressionHelper.GetPropertyPath<ExternalSystemPluginInfoXPO>(item => item.ExternalSystemGroup), ExternalSystem.EGroup.DeviceGroup) & new InOperator(ExpressionHelper.GetPropertyPath<ExternalSystemPluginInfoXPO>(item => item.PluginTypeIdentifier), PluginsTypeId.TimexIds));

            if (anyDeviceTypeInfo != null)
            {
                var plugins = new XPCollection<ExternalSystemPluginXPO>(uow) { Criteria = new BinaryOperator(ExpressionHelper.GetPropertyPath<ExternalSystemPluginXPO>(item => item.PluginInfo), anyDeviceTypeInfo) };
                // These operations are created with no device and no operator, only with the
                // plugin's root object.
                plugins.ForEach(item => uow.ControllerOperations.Create(OperationTypeXPO.ETypes.UpdatePluginInformation, item.Root, null, null));
            }

            uow.CommitChangesWithConstraint();
        }

        /// <summary>
        /// Runs the embedded schema script as a single counted operation before any XPO work,
        /// because the script changes the tables the later steps map onto.
        /// </summary>
        private void RunScript()
        {
            LoggerManager.LogOperationStart("Запускаю скрипт обновления", 1);
            // The script uses GO batch separators, which ServerConnection.ExecuteNonQuery handles
            // itself. Its batches run inside one serializable transaction, and after a failed
            // batch NOEXEC skips the rest.
            ExecuteScript(@"/*
Run this script on:

        dbserver.example.Timex 3 demoTCDBPatch    -  This database will be modified

to synchronize it with:

        (local).Timex 17.1.4 clear

You are recommended to back up your database before running this script

Script created by SQL Compare version 11.6.11 from Red Gate Software Ltd at 15.11.2017 9:22:18

*/
SET NUMERIC_ROUNDABORT OFF
GO
SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON
GO
SET XACT_ABORT ON
GO
SET TRANSACTION ISOLATION LEVEL SERIALIZABLE
GO
BEGIN TRANSACTION
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping foreign keys from [dbo].[DepartmentXPO]'
GO
ALTER TABLE [dbo].[DepartmentXPO] DROP CONSTRAINT [FK_DepartmentXPO_LenelProps]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping foreign keys from [dbo].[EmployerXPO]'
GO
ALTER TABLE [dbo].[EmployerXPO] DROP CONSTRAINT [FK_EmployerXPO_LenelProps]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping foreign keys from [dbo].[PostXPO]'
GO
ALTER TABLE [dbo].[PostXPO] DROP CONSTRAINT [FK_PostXPO_LenelProps]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping foreign keys from [dbo].[VhodVOblastEvent1XPO]'
GO
ALTER TABLE [dbo].[VhodVOblastEvent1XPO] DROP CONSTRAINT [FK_VhodVOblastEvent1XPO_Employer]
GO
ALTER TABLE [dbo].[VhodVOblastEvent1XPO] DROP CONSTRAINT [FK_VhodVOblastEvent1XPO_TochkaRegistracii]
GO
ALTER TABLE [dbo].[VhodVOblastEvent1XPO] DROP CONSTRAINT [FK_VhodVOblastEvent1XPO_Source]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping constraints from [dbo].[LenelEmpProperties]'
GO
ALTER TABLE [dbo].[LenelEmpProperties] DROP CONSTRAINT [PK_LenelEmpProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping constraints from [dbo].[LenelOtdeliProperties]'
GO
ALTER TABLE [dbo].[LenelOtdeliProperties] DROP CONSTRAINT [PK_LenelOtdeliProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping constraints from [dbo].[LenelPostProperties]'
GO
ALTER TABLE [dbo].[LenelPostProperties] DROP CONSTRAINT [PK_LenelPostProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping index [iLenelProps_DepartmentXPO] from [dbo].[DepartmentXPO]'
GO
DROP INDEX [iLenelProps_DepartmentXPO] ON [dbo].[DepartmentXPO]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping index [iLenelProps_EmployerXPO] from [dbo].[EmployerXPO]'
GO
DROP INDEX [iLenelProps_EmployerXPO] ON [dbo].[EmployerXPO]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping index [iGCRecord_LenelEmpProperties] from [dbo].[LenelEmpProperties]'
GO
DROP INDEX [iGCRecord_LenelEmpProperties] ON [dbo].[LenelEmpProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping index [iGCRecord_LenelOtdeliProperties] from [dbo].[LenelOtdeliProperties]'
GO
DROP INDEX [iGCRecord_LenelOtdeliProperties] ON [dbo].[LenelOtdeliProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping index [iGCRecord_LenelPostProperties] from [dbo].[LenelPostProperties]'
GO
DROP INDEX [iGCRecord_LenelPostProperties] ON [dbo].[LenelPostProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping index [iLenelProps_PostXPO] from [dbo].[PostXPO]'
GO
DROP INDEX [iLenelProps_PostXPO] ON [dbo].[PostXPO]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping index [iEmployerTochkaRegistraciiSourceTimeUTCKeyPartIsTimeValid_VhodVOblastEvent1XPO] from [dbo].[VhodVOblastEvent1XPO]'
GO
DROP INDEX [iEmployerTochkaRegistraciiSourceTimeUTCKeyPartIsTimeValid_VhodVOblastEvent1XPO] ON [dbo].[VhodVOblastEvent1XPO]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping [dbo].[LenelPostProperties]'
GO
DROP TABLE [dbo].[LenelPostProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping [dbo].[LenelEmpProperties]'
GO
DROP TABLE [dbo].[LenelEmpProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Dropping [dbo].[LenelOtdeliProperties]'
GO
DROP TABLE [dbo].[LenelOtdeliProperties]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Altering [dbo].[DepartmentXPO]'
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
ALTER TABLE [dbo].[DepartmentXPO] DROP
COLUMN [LenelProps]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Altering [dbo].[EmployerXPO]'
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
ALTER TABLE [dbo].[EmployerXPO] DROP
COLUMN [LenelProps]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Altering [dbo].[DeviceTypeInfo1XPO]'
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
ALTER TABLE [dbo].[DeviceTypeInfo1XPO] ADD
[FMaxDoorSensors] [int] NULL,
[FMaxExitButtons] [int] NULL,
[FMaxReaders] [int] NULL,
[FMaxReadersInAccessPoint] [int] NULL
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Altering [dbo].[PostXPO]'
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
ALTER TABLE [dbo].[PostXPO] DROP
COLUMN [LenelProps]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Altering [dbo].[FilterControlXPO]'
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
ALTER TABLE [dbo].[FilterControlXPO] ADD
[TabAbsenceAdjustments] [bit] NULL,
[TabEventAdjustments] [bit] NULL
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Altering [dbo].[SmenaXPO]'
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
ALTER TABLE [dbo].[SmenaXPO] ADD
[Code] [nvarchar] (100) COLLATE Cyrillic_General_CI_AS NULL,
[TimeForUpdate] [datetime] NULL
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Altering [dbo].[KorrektirovkaXPO]'
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
ALTER TABLE [dbo].[KorrektirovkaXPO] ADD
[Shift] [int] NULL
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Creating index [iShift_KorrektirovkaXPO] on [dbo].[KorrektirovkaXPO]'
GO
CREATE NONCLUSTERED INDEX [iShift_KorrektirovkaXPO] ON [dbo].[KorrektirovkaXPO] ([Shift]) ON [PRIMARY]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Altering [dbo].[RuleXPO]'
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
ALTER TABLE [dbo].[RuleXPO] DROP
COLUMN [IntervalPoiskaSobitiy]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Creating index [iEmployerSourceTimeUTCKeyPartIsTimeValid_VhodVOblastEvent1XPO] on [dbo].[VhodVOblastEvent1XPO]'
GO
CREATE UNIQUE NONCLUSTERED INDEX [iEmployerSourceTimeUTCKeyPartIsTimeValid_VhodVOblastEvent1XPO] ON [dbo].[VhodVOblastEvent1XPO] ([Employer], [Source], [TimeUTC], [KeyPartIsTimeValid]) ON [PRIMARY]
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Adding foreign keys to [dbo].[KorrektirovkaXPO]'
GO
ALTER TABLE [dbo].[KorrektirovkaXPO] WITH NOCHECK  ADD CONSTRAINT [FK_KorrektirovkaXPO_Shift] FOREIGN KEY ([Shift]) REFERENCES [dbo].[SmenaXPO] ([OID]) NOT FOR REPLICATION
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
PRINT N'Adding foreign keys to [dbo].[VhodVOblastEvent1XPO]'
GO
ALTER TABLE [dbo].[VhodVOblastEvent1XPO] WITH NOCHECK  ADD CONSTRAINT [FK_VhodVOblastEvent1XPO_Employer] FOREIGN KEY ([Employer]) REFERENCES [dbo].[EmployerXPO] ([OID]) NOT FOR REPLICATION
GO
ALTER TABLE [dbo].[VhodVOblastEvent1XPO] WITH NOCHECK  ADD CONSTRAINT [FK_VhodVOblastEvent1XPO_TochkaRegistracii] FOREIGN KEY ([TochkaRegistracii]) REFERENCES [dbo].[TochkaRegistraciiXPO] ([OID]) NOT FOR REPLICATION
GO
ALTER TABLE [dbo].[VhodVOblastEvent1XPO] WITH NOCHECK  ADD CONSTRAINT [FK_VhodVOblastEvent1XPO_Source] FOREIGN KEY ([Source]) REFERENCES [dbo].[SourceXPO] ([OID]) NOT FOR REPLICATION
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
COMMIT TRANSACTION
GO
IF @@ERROR <> 0 SET NOEXEC ON
GO
DECLARE @Success AS BIT
SET @Success = 1
SET NOEXEC OFF
IF (@Success = 1) PRINT 'The database update succeeded'
ELSE BEGIN
	IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION
	PRINT 'The database update failed'
END
GO
");
            LoggerManager.IncCounter(1);
        }

        /// <summary>
        /// Runs the script over an SMO ServerConnection built from the SQL connection string, with
        /// a statement timeout in seconds that defaults to 600.
        /// </summary>
        private void ExecuteScript(string script, int timeoutSeconds = 600)
        {
            var serverConnection = new Microsoft.SqlServer.Management.Common.ServerConnection
            {
                ConnectionString = connProp.SqlProperties.ConnectionString,
                StatementTimeout = timeoutSeconds
            };
            serverConnection.ExecuteNonQuery(script);
        }

        /// <summary>
        /// Adds the "SchedulesReport" permission to the default role, unless a permission with that
        /// module id already exists.
        /// </summary>
        private void SetupRestrictions()
        {
            var admin = uow.ControllerRoles.GetDefaultValue();
            new List<string> { "SchedulesReport" }.ForEach(item => AddRestriction(item, admin));
        }

        private void AddRestriction(string name, RoleXPO admin, bool isAdminPermission = false)
        {
            // All() returns true only when no existing permission has this SecModuleID, which
            // keeps repeated runs from adding duplicates.
            if (uow.ControllerRazresheniy.Collection.All(item => item.SecModuleID != name))
            {
                admin.Razresheniya.Add(TimexDatabase.CreateRazreshenie(uow, name, isAdminPermission));
            }
        }

        /// <summary>
        /// Removes the "Keri" permission through TimexDatabase.RemoveRazreshenie.
        /// </summary>
        private void RemoveRestrictions()
        {
            new List<string> { "Keri" }.ForEach(item => { TimexDatabase.RemoveRazreshenie(uow, item); });
        }

        /// <summary>
        /// Deletes every saved layout whose Version differs from the current full version, commits,
        /// then clears IsDefaultLayoutSaved on all operator settings, deleted ones included.
        /// </summary>
        private void RemoveOldLayouts()
        {
            var layouts = new XPCollection<ControlLayoutXPO>(uow) { Criteria = new BinaryOperator("Version", VersionHelper.FullVersion, BinaryOperatorType.NotEqual) };
            layouts.ToList().ForEach(item => item.Delete());
            uow.CommitChangesWithConstraint();
            var operatorSettings = new XPCollection<TimexOperatorSettingsXPO>(uow) { SelectDeleted = true };
            operatorSettings.ForEach(item => item.IsDefaultLayoutSaved = false);
        }

        /// <summary>
        /// Brings event types in line with EventTypeXPO.ListRealtimeEvents. With stored IDs {A, B,
        /// X} and list descriptions {A, B, C}, X is deleted together with its view settings,
        /// filters and window settings, and C is created. Default view settings, window settings
        /// and filter entries are then added for C.
        /// </summary>
        private void AddNewRealtimeEvents()
        {
            var types = new XPCollection<EventTypeXPO>(uow);
            // Stored types whose ID matches no Description in the list are selected for removal.
            var removedTypes = types.ExceptBy(EventTypeXPO.ListRealtimeEvents, item => item.ID, item => item.Item2.Description).ToList();
            var eventViewSettings = new XPCollection<EventViewSettingsXPO>(uow) { Criteria = new InOperator("EventType", removedTypes) };
            eventViewSettings.ToList().ForEach(item => item.Delete());
            var filters = new XPCollection<EventFilterXPO>(uow) { Criteria = new InOperator("EventType", removedTypes) };
            filters.ToList().ForEach(item => item.Delete());
            var subSubEventsWindowsViewSetting = new XPCollection<SubSubEventsWindowViewSettingsXPO>(uow) { Criteria = new InOperator("EventType", removedTypes) };
            subSubEventsWindowsViewSetting.ToList().ForEach(item => item.Delete());
            // Dependent view settings, filters and window settings are deleted before the types
            // they reference.
            removedTypes.ForEach(item => item.Delete());
            uow.CommitChangesWithConstraint();

            // List entries whose Description matches no stored ID become new types.
            var realTimeEvents = EventTypeXPO.ListRealtimeEvents.ExceptBy(types, item => item.Item2.Description, item => item.ID).ToList();
            realTimeEvents.ForEach(item => new EventTypeXPO(uow) { ID = item.Item2.Description });
            // The new types are committed before GetEventTypeByID is called for them below.
            uow.CommitChangesWithConstraint();
            realTimeEvents.ForEach(item =>
            {
                var settings = new EventViewSettingsXPO(uow) { EventType = uow.GetEventTypeByID(item.Item2.Description), Color = item.Item2.Color };
            });

            // Each window, including deleted ones, gets view settings only for new events that it
            // does not already show.
            var subSubEventsWindows = new XPCollection<SubSubEventsWindowXPO>(uow) { SelectDeleted = true };
            subSubEventsWindows.ForEach(windowXpo =>
                windowXpo.ViewSettings.AddRange(realTimeEvents.ExceptBy(windowXpo.ViewSettings, item => item.Item2.Description, item => item.EventType.ID)
                        .Select(item => new SubSubEventsWindowViewSettingsXPO(uow) { EventType = uow.GetEventTypeByID(item.Item2.Description), Color = item.Item2.Color }).ToList()));
            uow.CommitChangesWithConstraint();

            // Every filter control, including deleted ones, gets a visible entry for each new
            // event type.
            var filtersControl = new XPCollection<FilterControlXPO>(uow) { SelectDeleted = true };
            foreach (var evType in realTimeEvents)
            {
                foreach (var filter in filtersControl)
                    filter.EventFilters.Add(new EventFilterXPO(uow) { EventType = uow.GetEventTypeByID(evType.Item2.Description), Show = true });
            }

            // Default event filters are reapplied to every template that is not a user template,
            // deleted ones included.
            var templates = new XPCollection<EventsTemplateXPO>(uow) { SelectDeleted = true, Criteria = new BinaryOperator("TemplateType", EventsTemplateXPO.EType.UserTemplate, BinaryOperatorType.NotEqual) };
            templates.ForEach(item => EventsTemplateController.SetDefaultEventsFilter(uow, item));
        }

        /// <summary>
        /// Finds the operation type row for one enum value and detaches it from the supported
        /// commands of external systems and the available commands of scoreboard cells. It returns
        /// early when no row exists.
        /// </summary>
        private void ClearOperationAssociation(OperationTypeXPO.ETypes operationEType)
        {
            var criteria = new BinaryOperator(ExpressionHelper.GetPropertyPath<OperationTypeXPO>(item => item.Type), operationEType);
            // SingleOrDefault throws if more than one row has this type value.
            var obsoleteOperationType = new XPCollection<OperationTypeXPO>(uow) { Criteria = criteria }.ToList().SingleOrDefault();
            if(obsoleteOperationType==null)
                return;
            // The criteria on the type's own Type property is reused inside ContainsOperator to
            // select owners whose collection holds that type.
            var externalSystems = new XPCollection<ExternalSystemObjectXPO>(uow) { Criteria = new ContainsOperator(ExpressionHelper.GetPropertyPath<ExternalSystemObjectXPO>(item => item.SupportedCommands), criteria) };
            externalSystems.ToList().ForEach(item =>
            {
                item.SupportedCommands.Remove(obsoleteOperationType);
            });
            var scoreboardCellSettings = new XPCollection<ScoreboardCellSettingsXPO>(uow) { Criteria = new ContainsOperator(ExpressionHelper.GetPropertyPath<ScoreboardCellSettingsXPO>(item => item.AvailableCommands), criteria) };
            scoreboardCellSettings.ToList().ForEach(item =>
            {
                item.AvailableCommands.Remove(obsoleteOperationType);
            });
        }

        /// <summary>
        /// Maps type names found in stored binary values to enums. BinaryFormatter falls back to
        /// its normal type resolution when this returns null.
        /// </summary>
        private sealed class Binder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // This one stored nested type name is mapped to EAdjustmentType.
                if (typeName == "TallaRen.Timex.Shared.XPO.TipKorrektirovkiXPO+ZaschitivatKakEnum")
                    return typeof(EAdjustmentType);
                // The assembly name is ignored; typeName is looked up only in the assembly that
                // defines EmployerXPO, and only an enum is accepted.
                var type = typeof(EmployerXPO).Assembly.GetType(typeName);
                if (type != null && type.IsEnum)
                    return type;
                // A warning is logged for each name that is neither the mapped type nor an enum in
                // that assembly.
                TimexLog.Application.LogWarning("Enum not found = {0}", typeName);
                return null;
            }
        }
    }
}
