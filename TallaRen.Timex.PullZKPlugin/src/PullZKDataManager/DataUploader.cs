/*
 * Pushes one access-control terminal's settings and people data from the server model to the
 * device, with all of the work started from the constructor. The constructor first picks a
 * baseline of what the device already holds: a full wipe, the snapshot saved by the last
 * successful run, or a fresh read of the device. It then applies settings, deletes entries that
 * are no longer wanted, adds the missing ones and stores a new snapshot in the transaction object
 * for the next run. Each setting is written only when it differs from the value read back from the
 * device. Progress, cancellation checks and the transaction's success flag are kept up to date
 * along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TallaRen.Timex.Common.Commands;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.PullZKPlugin.CommonClasses;
using TallaRen.Timex.PullZKPlugin.Device;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.PullZKPlugin.Sdk;
using TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Source.PunktiDostupa;
using TallaRen.Timex.Shared.XPOExt;
using MoreLinq;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using Newtonsoft.Json;
using ZkTecoDevice = TallaRen.Timex.PullZKPlugin.Device.Device;
using User = TallaRen.Timex.PullZKPlugin.Device.Device.User;
using Userauthorize = TallaRen.Timex.PullZKPlugin.Device.Device.Userauthorize;
using VeinTemplate = TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer.VeinTemplate;
using Template = TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer.Template;

namespace TallaRen.Timex.PullZKPlugin.PullZKDataManager
{
    /// <summary>
    /// Выполняет загрузку данных на терминал.
    /// </summary>
    internal sealed class DataUploader
    {
        /// <summary>
        /// Shared with the device wrapper. Every ThrowIfCancellationRequested call between steps
        /// stops the run through the constructor's catch, which marks the transaction as failed.
        /// </summary>
        private readonly ICanceler canceler;
        private readonly IElementContainer container;
        /// <summary>
        /// Carries state between runs: the success flag, the snapshot in DataTransaction, and
        /// IOStatesDict with per-door reader states.
        /// </summary>
        private readonly TransactionInfo dataTransaction;
        private readonly IDeviceInfo deviceInfo;
        private readonly LifetimeProgress progress;
        private readonly DeviceData nativeTerminal;
        /// <summary>
        /// Door number to time-zone ID for the "work by zone" door setting, as read from the device
        /// by LoadPunktiDostupaSettings. ApplyPunktiDostupaSettings compares against it, so the
        /// lookup only succeeds for doors that were read first.
        /// </summary>
        private readonly Dictionary<int, int> dicRabotaDveriVoVremennoyZone = new Dictionary<int, int>();
        /// <summary>
        /// Door number to time-zone ID for the "keep open" door setting. It is filled and used in
        /// the same way as dicRabotaDveriVoVremennoyZone.
        /// </summary>
        private readonly Dictionary<int, int> dicRazblokirovkaDveriPoVremennoyZone = new Dictionary<int, int>();
        /// <summary>
        /// The wanted state: time zones, employees, holidays, first-card entries and user
        /// authorizations to be placed on the terminal.
        /// </summary>
        private readonly UploadDataManager uploadDataManager;
        /// <summary>
        /// The Always and Never zones come from the repository. CreatePullZKVremennieZoni uses the
        /// Never zone's Oid to assign device ID 0.
        /// </summary>
        private readonly LogicalTimeZone vzAlways;
        private readonly LogicalTimeZone vzNever;
        /// <summary>
        /// Each ...OnTerminal collection mirrors what the device is believed to hold, and each
        /// ...ForRemove list holds entries to delete. The remove and upload steps keep the mirrors
        /// in step with the device, and SaveDataForIncrementUpload stores them for the next run.
        /// All start empty, so after a full wipe every wanted entry is uploaded.
        /// </summary>
        private List<string> firstCardOpenForRemove = new List<string>();
        private List<string> firstCardOpenOnTerminal = new List<string>();
        private List<string> holidaysForRemoveFromTerminal = new List<string>();
        /// <summary>
        /// Zone Oid to device time zone, built by SetupPunktiDostupaVremennieZoni during
        /// UploadSettings. ApplyPunktiDostupaSettings reads it afterwards to turn a door's zone Oid
        /// into a device ID.
        /// </summary>
        private Dictionary<string, ZkTecoDevice.TimeZone> dicVremennieZoni;
        private List<string> holidaysOnTerminal = new List<string>();
        private List<Userauthorize> usersauthorizeForRemoveFromTerminal = new List<Userauthorize>();
        private HashSet<Userauthorize> usersauthorizeOnTerminal = new HashSet<Userauthorize>();
        private List<User> usersForRemoveFromTerminal = new List<User>();
        /// <summary>
        /// Keyed by Pin. UploadUsers reuses and changes these User objects in place, and the vein
        /// step reads and updates their VeinsTemplates.
        /// </summary>
        private Dictionary<int, User> usersOnTerminal = new Dictionary<int, User>();
        private List<string> vremennieZoniForRemoveFromTerminal = new List<string>();

        private HashSet<string> vremennieZoniOnTerminal = new HashSet<string>();

        public DataUploader(ZkTecoDevice device, IElementContainer container, IDeviceInfo deviceInfo,
            TransactionInfo dataTransaction, SdkRepository<LogicalTimeZone> repositoryTymeZones,
            ILifetimeInfo lifetime, bool fullUpload)
        {
            TimexLog.Application.LogMessage(string.Format("{0} {1}", ResManager.UploadData, deviceInfo.Name));

            canceler = lifetime.Canceler;
            // The device gets the same canceler, so cancellation reaches both device operations
            // and this class's checks.
            device.Canceler = canceler;
            nativeTerminal = new DeviceData(device, canceler);

            this.container = container;
            this.dataTransaction = dataTransaction;
            this.deviceInfo = deviceInfo;

            // First throws if the repository has no Always or Never zone. That happens before
            // anything touches the device.
            vzAlways = repositoryTymeZones.Collection.First(item => item.TimeZoneType == EDefaultTimeZoneType.Always);
            vzNever = repositoryTymeZones.Collection.First(item => item.TimeZoneType == EDefaultTimeZoneType.Never);

            progress = new LifetimeProgress(lifetime);

            try
            {
                // The wrapper is disposed when the run ends. Settings and data uploads use this
                // instance, while ClearDevice opens its own through
                // SetupPunktiDostupaDefaultVremennieZoni.
                using (var sdk = new SdkWrapper())
                {
                    // This is built before the baseline is chosen, because the ...ForRemove lists
                    // are computed against its collections.
                    uploadDataManager = new UploadDataManager(sdk, container, vzAlways, vzNever, canceler);

                    // Baseline choice. With fullUpload the device is wiped. Otherwise the saved
                    // snapshot is tried only if the previous run succeeded; because ||
                    // short-circuits, a failed previous run goes straight to the smart path. A
                    // snapshot that fails to load returns false and also falls back to the smart
                    // path.
                    if (fullUpload)
                    {
                        ClearDevice();
                    }
                    else if (!dataTransaction.WasTransactionSucceeded || !InitDataForIncrementUpload())
                    {
                        InitDataForSmartIncrement();
                    }

                    // Needs the counts from uploadDataManager, and must run before any
                    // IncrementCurrentProgress call so the increments add up against the full
                    // total.
                    SetTotalProgress();
                    // Settings go first. UploadData later re-reads the element settings that
                    // UploadSettings saved.
                    UploadSettings(sdk, fullUpload);
                    UploadData(sdk);
                }
            }
            catch (Exception)
            {
                // Marking the run as failed stops the next non-full run from trusting a snapshot
                // that may be half-updated. The bare throw keeps the original stack trace.
                dataTransaction.WasTransactionSucceeded = false;
                throw;
            }

            // Reached only when every step finished. The final 30 matches the last 30 added in
            // SetTotalProgress.
            dataTransaction.WasTransactionSucceeded = true;
            progress.IncrementCurrentProgress(30);
        }

        /// <summary>
        /// Total = 30 for settings + zones + employees twice + first-card entries + holidays +
        /// authorizations + 30 for the finish. With 5 zones, 100 employees, 2 first-card entries, 3
        /// holidays and 40 authorizations, the total is 30+5+200+2+3+40+30 = 310.
        /// </summary>
        private void SetTotalProgress()
        {
            // Matches the three increments of 10 in UploadSettings.
            progress.TotalProgress += 30;
            progress.TotalProgress += uploadDataManager.TimeZones.Count;
            progress.TotalProgress += uploadDataManager.Employees.Count;
            // Counted a second time for the vein template step, which UploadDataToTerminal always
            // credits even on devices without vein support.
            progress.TotalProgress += uploadDataManager.Employees.Count;
            progress.TotalProgress += uploadDataManager.FirstOpenInfo.Count;
            progress.TotalProgress += uploadDataManager.Holidays.Count;
            progress.TotalProgress += uploadDataManager.UsersAuthorize.Count;
            progress.TotalProgress += 30;
        }

        private void UploadData(SdkWrapper sdk)
        {
            progress.LifetimeInfo.Canceler.ThrowIfCancellationRequested();

            // Deleting first clears stale users, zones and entries off the device before the new
            // ones are added.
            RemoveDataFromTerminal();
            UploadDataToTerminal(sdk);

            // The settings are read again here so that the values saved by UploadSettings are the
            // ones extended with time and counters.
            var deviceProperties = JsonConvert.DeserializeObject<AccessControlPanelProperties>(container.Element.GetSettings());
            // The device clock is set to the server's UTC time, and the same value is recorded as
            // DeviceTime in the element settings.
            var deviceDate = sdk.GetData((service, session) => service.GetServerTimeUTC(session));
            nativeTerminal.Device.SetDateTime(deviceDate);
            deviceProperties.DeviceTime = deviceDate;

            LoadInfo(deviceProperties);

            container.Element.SetSettings(JsonConvert.SerializeObject(deviceProperties));
            
            // Runs last, so a new snapshot is stored only after every device write in the run has
            // passed without an exception.
            SaveDataForIncrementUpload();
        }

        /// <summary>
        /// Reads the device's current values to serve as the "previous" side of every
        /// SetIfNeedParameter comparison. Door settings come back keyed by the
        /// AccessPointProperties object created for each door.
        /// </summary>
        private Tuple<AccessControlPanelProperties, Dictionary<AccessPointProperties, ReaderProperties>> LoadSettings()
        {
            var ret = new AccessControlPanelProperties();

            var accessPointProperties = new List<Tuple<AccessPointProperties, ReaderProperties>>();

            try
            {
                // Every getter between StartBatchParamsGetter and RunBatchParamsGetter takes a
                // callback that writes into the objects created here. EndBatchParamsGetter runs in
                // finally, even when a getter throws.
                nativeTerminal.Device.StartBatchParamsGetter(canceler);

                LoadConnectionSettings(ret);
                LoadRsSettings(ret);
                LoadSkudSettings(ret);
                LoadBioSettings(ret);
                LoadSoundSettings(ret);
                LoadWiegandInputSettings(ret);
                LoadWiegandOutputSettings(ret);
                // AddRange enumerates the lazy iterator at this point, so each door's getters are
                // called inside the batch before RunBatchParamsGetter.
                accessPointProperties.AddRange(LoadPunktiDostupaSettings());

                nativeTerminal.Device.RunBatchParamsGetter();
            }
            finally
            {
                nativeTerminal.Device.EndBatchParamsGetter();
            }

            // ApplyPunktiDostupaSettings finds a key by Number and then indexes the dictionary
            // with that same key object.
            return new Tuple<AccessControlPanelProperties, Dictionary<AccessPointProperties, ReaderProperties>>(ret,
                accessPointProperties.ToDictionary(item => item.Item1, item => item.Item2));
        }

        private void LoadInfo(AccessControlPanelProperties deviceProperties)
        {
            // Local time, not the UTC value set on the device in UploadData.
            deviceProperties.LastSynchronizationTime = DateTime.Now;

            nativeTerminal.Device.GetFirmwareVersion(value => deviceProperties.Firmware = value);

            // Counters are stored as "current/maximum". For example, 120 users on a device with
            // FMaxUsers 3000 gives "120/3000".
            deviceProperties.UsersCountInfo = string.Format("{0}/{1}",
                nativeTerminal.Device.UsersCount, deviceInfo.FMaxUsers);
            deviceProperties.EventsCountInfo = string.Format("{0}/{1}",
                nativeTerminal.Device.RecordsCount, deviceInfo.FMaxRecords);
            deviceProperties.VeinsCountInfo = string.Format("{0}/{1}",
                nativeTerminal.Device.VeinsCount, deviceInfo.FMaxVein);
        }

        /// <summary>
        /// Desired values come from the element's JSON, previous values from LoadSettings. The
        /// writes are grouped into three stages, and progress moves by 10 after each stage.
        /// </summary>
        private void UploadSettings(SdkWrapper sdk, bool fullUpload)
        {
            try
            {
                var deviceProperties =
                    JsonConvert.DeserializeObject<AccessControlPanelProperties>(container.Element.GetSettings());

                canceler.ThrowIfCancellationRequested();
                var prevSettings = LoadSettings();

                // Connection, serial and password changes go as one batch.
                nativeTerminal.Device.StartBatchParamsSetter(canceler);
                ApplyConnectionSettings(deviceProperties, prevSettings.Item1);
                ApplyRsSettings(deviceProperties, prevSettings.Item1);
                ApplyCommPassword(deviceProperties, prevSettings.Item1);
                nativeTerminal.Device.RunBatchParamsSetter();
                progress.IncrementCurrentProgress(10);

                // With false, these appliers run without a Start/Run pair of their own. Their
                // order matters: SetupPunktiDostupaVremennieZoni fills dicVremennieZoni, and
                // ApplyPunktiDostupaSettings reads it next.
                RunBatchSetterIfNeed(false,
                    () => ApplySkudSettings(deviceProperties, prevSettings.Item1),
                    () => ApplyBioSettings(deviceProperties, prevSettings.Item1),
                    () => ApplySoundSettings(deviceProperties, prevSettings.Item1, fullUpload),
                    () => SetupPunktiDostupaVremennieZoni(sdk),
                    () => ApplyPunktiDostupaSettings(prevSettings.Item2));
                progress.IncrementCurrentProgress(10);
                // Wiegand input and output changes go as a separate batch.
                nativeTerminal.Device.StartBatchParamsSetter(canceler);
                ApplyTerminalWiegandInputSettings(deviceProperties, prevSettings.Item1);
                ApplyTerminalWiegandOutputSettings(deviceProperties, prevSettings.Item1);
                nativeTerminal.Device.RunBatchParamsSetter();
                progress.IncrementCurrentProgress(10);


                canceler.ThrowIfCancellationRequested();

                // Saving the settings back is reached only if no apply step threw.
                container.Element.SetSettings(JsonConvert.SerializeObject(deviceProperties));
            }
            finally
            {
                // Runs whether or not an apply step threw.
                nativeTerminal.Device.EndBatchParamsSetter();
            }
        }


        /// <summary>
        /// Wipes the device content, resets access settings to fixed defaults and forgets the saved
        /// snapshot. With the mirror fields still empty, everything is then uploaded.
        /// </summary>
        private void ClearDevice()
        {
            try
            {
                nativeTerminal.Device.DeleteAllUsers();
                nativeTerminal.Device.DeleteAllRecords();
                nativeTerminal.Device.DeleteAllHolidays();
                nativeTerminal.Device.DeleteAllTimeZones();
                nativeTerminal.Device.DeleteAllFirstCards();
                nativeTerminal.Device.DeleteAllMultiCards();
                nativeTerminal.Device.DeleteAllInOutFun();
                // Fingerprint and vein templates are deleted only on devices that report a
                // capacity for them.
                if (deviceInfo.FMaxOtpechatkov > 0)
                    nativeTerminal.Device.DeleteAllTemplatev10();
                if (deviceInfo.FMaxVein > 0)
                    nativeTerminal.Device.DeleteAllFVTemplates();
                // The Never and Always zones are installed before the door settings are applied.
                // Their IDs follow CreatePullZKVremennieZoni's numbering.
                SetupPunktiDostupaDefaultVremennieZoni();
                nativeTerminal.Device.StartBatchParamsSetter(canceler);
                ClearSkudSettings();
                TurnOffOutputs();
                nativeTerminal.Device.RunBatchParamsSetter();

                // The old snapshot describes content that no longer exists, so it is replaced with
                // an empty one.
                ClearDataForIncrementUpload();

                nativeTerminal.Device.ReconnectWithAttempts();
            }
            finally
            {
                nativeTerminal.Device.EndBatchParamsSetter();
            }
        }

        /// <summary>
        /// Rebuilds the baseline by reading users, authorizations and time zones from the device.
        /// First-card entries, holidays and vein templates are deleted outright instead, so their
        /// mirrors start empty and all wanted entries are re-added.
        /// </summary>
        private void InitDataForSmartIncrement()
        {
            TimexLog.Application.LogMessage("Подготовка к smart отправки данных");

            // Device users are keyed by Pin, the same key GetUsersForRemoveFromTerminal and
            // UploadUsers use.
            usersOnTerminal = nativeTerminal
                .GetAllUsers(deviceInfo.FVivodImeni, deviceInfo.FAccessToTerminal)
                .ToDictionary(item => item.Pin, item => item);
            usersForRemoveFromTerminal = GetUsersForRemoveFromTerminal();

            canceler.ThrowIfCancellationRequested();
            usersauthorizeOnTerminal = nativeTerminal.GetAllUsersauthorize().ToHashSet();
            usersauthorizeForRemoveFromTerminal = GetUsersauthorizeForRemoveFromTerminal();

            canceler.ThrowIfCancellationRequested();
            // Deleting is used instead of reading, so the matching mirror and remove list are
            // simply reset to empty.
            nativeTerminal.DeleteAllFirstCards();
            firstCardOpenOnTerminal = new List<string>();
            firstCardOpenForRemove = new List<string>();

            canceler.ThrowIfCancellationRequested();
            nativeTerminal.DeleteAllHolidays();
            holidaysOnTerminal = new List<string>();
            holidaysForRemoveFromTerminal = new List<string>();

            canceler.ThrowIfCancellationRequested();
            vremennieZoniOnTerminal = nativeTerminal.GetAllTimeZones().ToHashSet();
            vremennieZoniForRemoveFromTerminal = GetVremennieZoniForRemoveFromTerminal();

            canceler.ThrowIfCancellationRequested();
            // Vein templates are deleted only where the device supports veins.
            if (deviceInfo.FMaxVein > 0)
            {
                nativeTerminal.DeleteAllFVTemplates();
                canceler.ThrowIfCancellationRequested();
            }

            TimexLog.Application.LogMessage("Завершил подготовку к smart отправки данных");
        }

        /// <summary>
        /// Left join with a null filter: this keeps authorizations on the terminal that have no
        /// equal item in the wanted set. Matching uses the equality of Userauthorize.
        /// </summary>
        private List<Userauthorize> GetUsersauthorizeForRemoveFromTerminal()
        {
            return (from usersauthorize in usersauthorizeOnTerminal 
                    join user in uploadDataManager.UsersAuthorize
                    on usersauthorize equals user into r
                    from row in r.DefaultIfEmpty()
                    where row == null 
                    select usersauthorize).ToList();
        }

        /// <summary>
        /// Keeps terminal users whose Pin matches no wanted employee's Pin. For example, terminal
        /// Pins {1, 2, 3} against employees {2, 3} give user 1.
        /// </summary>
        private List<User> GetUsersForRemoveFromTerminal()
        {
            return (from user in usersOnTerminal.Values
                    join emp in uploadDataManager.Employees on user.Pin equals emp.Pin into r
                    from row in r.DefaultIfEmpty()
                    where row == null
                    select user).ToList();
        }


        /// <summary>
        /// Loads the baseline from the snapshot of the last successful run instead of reading the
        /// device. Any exception, including one from a null mirror or the explicit check below, is
        /// logged and returns false. The constructor then falls back to InitDataForSmartIncrement.
        /// </summary>
        private bool InitDataForIncrementUpload()
        {
            try
            {
                TimexLog.Application.LogMessage("Подготовка к инкрементной отправки данных");

                vremennieZoniOnTerminal = dataTransaction.DataTransaction.TerminalVremennieZoni;
                vremennieZoniForRemoveFromTerminal = GetVremennieZoniForRemoveFromTerminal();

                usersOnTerminal = dataTransaction.DataTransaction.TerminalUsers;
                usersForRemoveFromTerminal = GetUsersForRemoveFromTerminal();

                usersauthorizeOnTerminal = dataTransaction.DataTransaction.TerminalUsersauthorize;
                // A null authorization set is turned into an exception so that the fallback path
                // is taken.
                if (usersauthorizeOnTerminal == null)
                    throw new Exception("Usersauthorize in latest data transaction is NULL");
                usersauthorizeForRemoveFromTerminal = GetUsersauthorizeForRemoveFromTerminal();

                holidaysOnTerminal = dataTransaction.DataTransaction.TerminalHolidays;
                // Except is a set difference, so holidays saved in the snapshot but no longer
                // wanted are scheduled for deletion.
                holidaysForRemoveFromTerminal = holidaysOnTerminal.Except(uploadDataManager.Holidays).ToList();

                firstCardOpenOnTerminal = dataTransaction.DataTransaction.TerminalFirstCardOpenDoor;
                firstCardOpenForRemove = firstCardOpenOnTerminal.Except( uploadDataManager.FirstOpenInfo ).ToList();

                TimexLog.Application.LogMessage("Завершил подготовку к инкрементной отправки данных");
                return true;
            }
            catch (Exception ex)
            {
                ex.Log();
                return false;
            }
        }

        private List<string> GetVremennieZoniForRemoveFromTerminal()
        {
            // Zone Oids on the terminal that are not in the wanted set. For example, {A, B} minus
            // {B, C} gives {A}.
            return vremennieZoniOnTerminal.Except(uploadDataManager.TimeZones).ToList();
        }

        /// <summary>
        /// Fetches every logical time zone from the SDK, sorts them by Oid and numbers them by
        /// position, then keeps only the requested Oids. Numbering before filtering gives a zone
        /// the same device ID whichever subset is asked for. For example, with sorted Oids A, N
        /// (Never), C, zone A gets 1, N gets 0 and C gets 3.
        /// </summary>
        private Dictionary<string, ZkTecoDevice.TimeZone> CreatePullZKVremennieZoni(SdkWrapper sdk, IEnumerable<string> timeZones)
        {
            return
                sdk.GetData((service, session) => service.GetPackLogicalTimeZones(session, 0, 0, null))
                    .OrderBy(item => item.Oid).Select((item, i) =>
                    {
                        // The Never zone always gets ID 0, so its own position index is left
                        // unused.
                        return new
                        {
                            id = item.Oid == vzNever.Oid ? 0 : i + 1,
                            tz = item
                        };
                    })
                    .Where(item => timeZones.Contains(item.tz.Oid))
                    .ToDictionary(key => key.tz.Oid, item => CreateZKVremennieZonaExtracted(item.id, item.tz));
        }

        /// <summary>
        /// The Always zone is open all day on every day type and the Never zone closed. Of any other
        /// zone only days that have both a start and an end are filled; other days keep the defaults of
        /// the device time zone. Day values are milliseconds from the start of the day, so 32400000
        /// gives 09:00.
        /// </summary>
        internal static ZkTecoDevice.TimeZone CreateZKVremennieZonaExtracted(int id, LogicalTimeZone timeZone)
        {
            // A new device time zone starts with its default Starts and Ends arrays, which are
            // changed in place below.
            var ret = new ZkTecoDevice.TimeZone {ID = id};
            if (timeZone.TimeZoneType != EDefaultTimeZoneType.None)
            {
                // Non-None types ignore Days. Always replaces every end with 23:59 and leaves the
                // default starts; other special types keep both arrays unchanged.
                ret.Ends = ret.Ends.Select(item => timeZone.TimeZoneType == EDefaultTimeZoneType.Always ? new TimeSpan(23, 59, 0) : item).ToArray();
                return ret;
            }

            // A day with only a start or only an end is skipped. The day type's numeric value
            // selects the array slot; for example, a day type of value 2 with 28800000 and
            // 61200000 gives 08:00–17:00 in slot 2.
            timeZone.Days.Where(day => day.Start.HasValue && day.End.HasValue).ForEach(day =>
            {
                ret.Starts[Convert.ToInt32(day.DayType)] = TimeSpan.FromMilliseconds(day.Start.Value);
                ret.Ends[Convert.ToInt32(day.DayType)] = TimeSpan.FromMilliseconds(day.End.Value);
            });
            return ret;
        }

        /// <summary>
        /// Users go first, then authorizations, zones, holidays and first-card entries. Each step
        /// returns early when its list is empty.
        /// </summary>
        private void RemoveDataFromTerminal()
        {
            TimexLog.Application.LogMessage("Удаляю данные с терминала");
            RemoveUsersFromTerminal();
            RemoveUsersauthorizeFromTerminal();
            RemoveVremennieZoniFromTerminal();
            RemoveHolidaysFromTerminal();
            RemoveFirstCardOpenDoorFromTerminal();
            TimexLog.Application.LogMessage("Завершил удаление данных");
        }

        private void RemoveFirstCardOpenDoorFromTerminal()
        {
            if (firstCardOpenForRemove.Count == 0)
                return;

            TimexLog.Application.LogMessage(string.Format("Удаляю {0} пользователей для разблокировки по первой карте", firstCardOpenForRemove.Count));
            nativeTerminal.DeleteFirstCardOpenDoors(firstCardOpenForRemove);
            // Except builds a new list, so the mirror becomes the previous entries minus those
            // just deleted.
            firstCardOpenOnTerminal = firstCardOpenOnTerminal.Except( firstCardOpenForRemove ).ToList();
            canceler.ThrowIfCancellationRequested();
        }

        private void RemoveHolidaysFromTerminal()
        {
            if (holidaysForRemoveFromTerminal.Count == 0)
                return;

            TimexLog.Application.LogMessage(string.Format("Удаляю {0} праздников", holidaysForRemoveFromTerminal.Count));
            nativeTerminal.DeleteHolidays(holidaysForRemoveFromTerminal);
            // The mirror is trimmed only after the device call returns, so a throwing delete
            // leaves it unchanged.
            holidaysForRemoveFromTerminal.ForEach(holiday => holidaysOnTerminal.Remove(holiday));
            canceler.ThrowIfCancellationRequested();
        }

        private void RemoveUsersFromTerminal()
        {
            if (usersForRemoveFromTerminal.Count == 0)
                return;

            TimexLog.Application.LogMessage(string.Format("Удаляю {0} сотрудников", usersForRemoveFromTerminal.Count));
            // The device delete comes first, then the Pin-keyed mirror is trimmed. A cancellation
            // in between fails the run, so the snapshot is not saved.
            nativeTerminal.DeleteUsers(usersForRemoveFromTerminal);
            canceler.ThrowIfCancellationRequested();

            usersForRemoveFromTerminal.ForEach(user => usersOnTerminal.Remove(user.Pin));
            canceler.ThrowIfCancellationRequested();
        }

        private void RemoveUsersauthorizeFromTerminal()
        {
            if (usersauthorizeForRemoveFromTerminal.Count == 0)
                return;

            TimexLog.Application.LogMessage(string.Format("Удаляю {0} временных зон для сотрудников",
                usersauthorizeForRemoveFromTerminal.Count));
            nativeTerminal.DeleteUsersauthorize(usersauthorizeForRemoveFromTerminal);
            // Removing from the HashSet uses the same equality as the left joins that built the
            // list.
            usersauthorizeForRemoveFromTerminal.ForEach(auth => usersauthorizeOnTerminal.Remove(auth));
            canceler.ThrowIfCancellationRequested();
        }

        private void RemoveVremennieZoniFromTerminal()
        {
            if (vremennieZoniForRemoveFromTerminal.Count == 0)
                return;

            TimexLog.Application.LogMessage(string.Format("Удаляю {0} временных зон",
                vremennieZoniForRemoveFromTerminal.Count));
            nativeTerminal.DeleteTimeZones(vremennieZoniForRemoveFromTerminal);
            // Deleted zone Oids are dropped from the HashSet mirror after the device call.
            vremennieZoniForRemoveFromTerminal.ForEach(vz => vremennieZoniOnTerminal.Remove(vz));
            canceler.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Hands the mirrors to the transaction. InitDataForIncrementUpload reads them back on the
        /// next run if this run is marked as succeeded.
        /// </summary>
        private void SaveDataForIncrementUpload()
        {
            dataTransaction.DataTransaction.TerminalUsers = usersOnTerminal;
            dataTransaction.DataTransaction.TerminalUsersauthorize = usersauthorizeOnTerminal;
            dataTransaction.DataTransaction.TerminalHolidays = holidaysOnTerminal;
            dataTransaction.DataTransaction.TerminalVremennieZoni = vremennieZoniOnTerminal;
            dataTransaction.DataTransaction.TerminalFirstCardOpenDoor = firstCardOpenOnTerminal;
        }

        /// <summary>
        /// Holidays and zones are added before users, and users before their authorizations and
        /// first-card entries. Progress is credited by the full wanted counts even when a step
        /// uploads nothing.
        /// </summary>
        private void UploadDataToTerminal(SdkWrapper sdk)
        {
            TimexLog.Application.LogMessage("Загружаю данные на терминал");

            UploadHolidays();
            progress.IncrementCurrentProgress(uploadDataManager.Holidays.Count);

            UploadVremennieZoni();
            progress.IncrementCurrentProgress(uploadDataManager.TimeZones.Count);

            UploadUsers();
            progress.IncrementCurrentProgress(uploadDataManager.Employees.Count);

            UploadUsersauthorize();
            progress.IncrementCurrentProgress(uploadDataManager.UsersAuthorize.Count);

            UploadFirstCardOpenDoorFromTerminal();
            progress.IncrementCurrentProgress(uploadDataManager.FirstOpenInfo.Count);

            // Vein progress is credited even without vein support, to match the second Employees
            // count in SetTotalProgress.
            if (deviceInfo.FMaxVein > 0)
                UploadVeinsTemplatesToTerminal(sdk);
            progress.IncrementCurrentProgress(uploadDataManager.Employees.Count);

            TimexLog.Application.LogMessage("Завершил загрузку данных");
        }


        /// <summary>
        /// Employees are split into batches of SdkCommon.MaxBatchEmpsCountWithTemplates, and each
        /// batch's templates are produced by templatesGetter. SelectMany keeps this lazy, so
        /// batches are fetched while the upload enumerates.
        /// </summary>
        private IEnumerable<T> GetTemplatesForUpdate<T>(Func<IEnumerable<Employee>,
            IEnumerable<T>> templatesGetter) where T : Template
        {
            return uploadDataManager.Employees.Batch(SdkCommon.MaxBatchEmpsCountWithTemplates)
                .SelectMany(templatesGetter);
        }


        private IEnumerable<VeinTemplate> GetVeinsTemplatesForUpdate(SdkWrapper sdk)
        {
            return GetTemplatesForUpdate<VeinTemplate>(empsBatch =>
            {
                    // Materialized once, because both the SDK query and the terminal filter below
                    // use the batch.
                    var emps = empsBatch.ToList();
                    // The server's vein templates for the batch are compared with those stored on
                    // the batch's terminal users. Each result carries an ActionType that
                    // UploadTemplatesToTerminal acts on.
                    return new VeinsTemplateComparer(emps,
                            sdk.GetData((service, session) => service.GetEmployeesVeinTemplates(session, emps.Select(item => item.Oid).ToArray()))
                        , usersOnTerminal.Where(item => emps.Any(emp => emp.Pin == item.Value.Pin))
                            .SelectMany(user => user.Value.VeinsTemplates.Cast<Template>())).GetTemplatesForUpload(false)
                        .Cast<VeinTemplate>();
                }
            );
        }

        /// <summary>
        /// Sends templates to the device in chunks of 100. In each chunk, deletions run before
        /// additions. The per-user template mirror is updated only after all chunks are done.
        /// </summary>
        private void UploadTemplatesToTerminal<T>(Func<IEnumerable<T>> templatesGetter,
            Action<List<T>> terminalDeleteTemplates, 
            Action<List<T>> terminalAddTemplates,
            Action<T> updateTransacOnDeleteTemplate, 
            Action<T> updateTransacOnAddTemplate) where T : Template
        {
            var removeCollection = new List<T>();
            var addCollection = new List<T>();

            foreach ( var templateBatch in templatesGetter().Batch(100) )
            {
                var removeTemplates = new List<T>();
                var addTemplates = new List<T>();

                foreach (var template in templateBatch)
                {
                    // RemoveAndAdd falls into both switches, so such a template is deleted and
                    // then added again. For example, 30 Add, 10 Remove and 5 RemoveAndAdd in one
                    // chunk give 15 deletions and 35 additions.
                    switch (template.ActionType)
                    {
                        case EUploadActionType.Remove:
                        case EUploadActionType.RemoveAndAdd:
                            removeTemplates.Add(template);
                            break;
                    }
                    switch (template.ActionType)
                    {
                        case EUploadActionType.Add:
                        case EUploadActionType.RemoveAndAdd:
                            addTemplates.Add(template);
                            break;
                    }
                }

                removeCollection.AddRange(removeTemplates);
                addCollection.AddRange(addTemplates);

                // Deleting before adding frees the slot of a replaced template before its new
                // version arrives.
                terminalDeleteTemplates(removeTemplates);
                terminalAddTemplates(addTemplates);
                
                canceler.ThrowIfCancellationRequested();
            }

            // Removals are applied to the mirror before additions. With the reverse order, a
            // RemoveAndAdd template would sit twice at its Index and Single would throw.
            removeCollection.ForEach(updateTransacOnDeleteTemplate);
            addCollection.ForEach(updateTransacOnAddTemplate);
        }

        private void UploadVeinsTemplatesToTerminal(SdkWrapper sdk)
        {
            UploadTemplatesToTerminal<VeinTemplate>(
                () => GetVeinsTemplatesForUpdate(sdk),
                (templates) =>
                {
                    TimexLog.Application.LogMessage(string.Format("Удаляю {0} шаблонов вен", templates.Count));
                    nativeTerminal.DeleteVeinsTemplates(templates.Select(ZkTecoDevice.ConvertVeinTemplateToString));
                },
                (templates) =>
                {
                    TimexLog.Application.LogMessage(string.Format("Загружаю {0} шаблонов вен", templates.Count));
                    nativeTerminal.AddVeinsTemplates(templates.Select(ZkTecoDevice.ConvertVeinTemplateToString));
                },
                (template) => usersOnTerminal[template.EmpPin].VeinsTemplates.Remove(
                    usersOnTerminal[template.EmpPin].VeinsTemplates.Single(vein => template.Index == vein.Index)),

                (template) => usersOnTerminal[template.EmpPin].VeinsTemplates.Add(template));
        }

        private void UploadFirstCardOpenDoorFromTerminal()
        {
            // Only entries not already on the terminal are sent, and they are then appended to the
            // mirror.
            var firstOpenForUpload = uploadDataManager.FirstOpenInfo.Except( firstCardOpenOnTerminal ).ToList();
            if (firstOpenForUpload.Count == 0)
                return;

            TimexLog.Application.LogMessage(string.Format("Загружаю {0} пользователей для разблокировки по первой карте", firstOpenForUpload.Count));
            nativeTerminal.AddFirstCardOpenDoors(firstOpenForUpload);
            firstCardOpenOnTerminal.AddRange(firstOpenForUpload);
            canceler.ThrowIfCancellationRequested();
        }

        private void UploadHolidays()
        {
            // Wanted holidays missing from the mirror are uploaded and then appended to it.
            var holidaysForUpload =
                uploadDataManager.Holidays.Where(holiday => !holidaysOnTerminal.Contains(holiday)).ToList();
            if (holidaysForUpload.Count == 0)
                return;

            TimexLog.Application.LogMessage(string.Format("Загружаю {0} праздников", holidaysForUpload.Count));
            nativeTerminal.AddHolidays(holidaysForUpload);
            holidaysOnTerminal.AddRange(holidaysForUpload);
            canceler.ThrowIfCancellationRequested();
        }

        private void UploadUsersauthorize()
        {
            // Reverse of GetUsersauthorizeForRemoveFromTerminal: this keeps wanted authorizations
            // with no equal entry in the terminal mirror.
            var usersauthorizeForUpload = (
                            from authForUpload in uploadDataManager.UsersAuthorize
                            join authOnTerminal in usersauthorizeOnTerminal
                            on authForUpload equals authOnTerminal into r
                            from row in r.DefaultIfEmpty()
                            where row == null
                            select authForUpload
                        ).ToList();

            if (usersauthorizeForUpload.Count==0)
                return;

            TimexLog.Application.LogMessage(string.Format("Загружаю {0} временных зон для сотрудников", usersauthorizeForUpload.Count));
            nativeTerminal.AddUsersauthorize(usersauthorizeForUpload);
            usersauthorizeForUpload.ForEach(item => usersauthorizeOnTerminal.Add(item));
            canceler.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Builds device users from employees and sends only those whose fields differ from the
        /// mirror. The mirror's User objects are updated in place, so the snapshot reflects what
        /// was sent.
        /// </summary>
        private void UploadUsers()
        {
            if (uploadDataManager.Employees.Count == 0)
                return;

            var usersForUpload = new List<User>();

            foreach (var emp in uploadDataManager.Employees)
            {
                // Each employee's User is placed in the mirror before the comparison, so new Pins
                // are tracked even when nothing else is set yet.
                var user = usersOnTerminal.ContainsKey(emp.Pin) ? usersOnTerminal[emp.Pin] : new User();
                usersOnTerminal[emp.Pin] = user;

                // A password longer than 8 characters stops the whole upload with a
                // CommandException naming the employee's Pin.
                if (!string.IsNullOrEmpty(emp.Password) && emp.Password.Length > 8)
                    throw new CommandException(EErrorType.Error,
                        string.Format("{0}, ID = {1}", ResManager.ExceededMaxLengthOfEmpPassword, emp.Pin));

                // A non-empty password must be numeric for Convert.ToInt32, for example "1234"
                // becomes 1234. An empty or null password becomes -1.
                var password = !string.IsNullOrEmpty(emp.Password) ? Convert.ToInt32(emp.Password) : -1;
                // The last name is followed by " X." for the first name's initial and "Y." for the
                // middle name's initial. TrimStart removes the space left when the last name is
                // empty.
                var fullName = new StringBuilder().Append(emp.LastName)
                    .IfNotEmpty(item => !string.IsNullOrEmpty(emp.Name) ? item.AppendFormat(" {0}.", emp.Name[0]) : item)
                    .IfNotEmpty(item => !string.IsNullOrEmpty(emp.MidName) ? item.AppendFormat("{0}.", emp.MidName[0]) : item)
                    .ToString()
                    .TrimStart();

                // Read for each employee, because only UseNameOutput is needed to decide whether
                // names are sent at all.
                var properties = JsonConvert.DeserializeObject<AccessControlPanelProperties>(container.Element.GetSettings());
                // The name is cut to the device limit, for example 20 characters with a limit of 8
                // keep the first 8. When UseNameOutput is off, the name is empty.
                var shortFio = properties.UseNameOutput 
                    ? fullName.Substring(0, Math.Min(fullName.Length, deviceInfo.MaxFioLength())) 
                    : string.Empty;
                // The elevated privilege value is given only when the device allows terminal
                // access and the employee's role is Admin; everyone else gets 0.
                var privilege = deviceInfo.FAccessToTerminal && emp.DeviceUserRole == EDeviceUserRole.Admin ? 6 : 0;
                // Missing card validity dates are replaced with fixed default dates, so an
                // employee without dates compares equal between runs.
                var end = emp.CardValidEndDate.HasValue ? emp.CardValidEndDate.Value.Date : new DateTime(2050, 1, 1);
                var start = emp.CardValidStartDate.HasValue ? emp.CardValidStartDate.Value.Date : new DateTime(2000, 1, 1);

                // When every sent field already matches, the user is skipped. A freshly created
                // User normally fails this check, so new employees are always sent.
                if (user.Pin == emp.Pin 
                    && user.CardNo == emp.CardNumber 
                    && user.Password == password
                    && user.End == end
                    && user.Start == start
                    && user.ShortFio == shortFio
                    && user.Privilege == privilege)
                    continue;

                user.CardNo = emp.CardNumber;
                user.Password = password;
                user.Pin = emp.Pin;
                user.Start = start;
                user.End = end;
                user.ShortFio = shortFio;
                user.Privilege = privilege;

                usersForUpload.Add(user);
            }

            TimexLog.Application.LogMessage(string.Format("Загружаю {0} сотрудников", usersForUpload.Count));
            // Called even when no user changed, with an empty list.
            nativeTerminal.AddUsers(usersForUpload, deviceInfo.FVivodImeni, deviceInfo.FAccessToTerminal);
            canceler.ThrowIfCancellationRequested();
        }

        private void UploadVremennieZoni()
        {
            // Wanted zone Oids missing from the mirror are uploaded and then added to it.
            var vzForUpload = uploadDataManager.TimeZones.Where(item => !vremennieZoniOnTerminal.Contains(item)).ToList();
            if (vzForUpload.Count == 0)
                return;

            TimexLog.Application.LogMessage(string.Format("Загружаю {0} временных зон", vzForUpload.Count));
            nativeTerminal.AddTimeZones(vzForUpload);
            vzForUpload.ForEach(item => vremennieZoniOnTerminal.Add(item));
            canceler.ThrowIfCancellationRequested();
        }


        private void LoadConnectionSettings(AccessControlPanelProperties deviceProperties)
        {
            // Each getter hands its value to a callback that fills the object. The values come
            // from the batch started in LoadSettings.
            nativeTerminal.Device.GetIPAddress(value => deviceProperties.Ip = value);
            nativeTerminal.Device.GetGATEIPAddress(value => deviceProperties.Gateway = value);
            nativeTerminal.Device.GetNetMask(value => deviceProperties.Netmask = value);
        }

        private void LoadRsSettings(AccessControlPanelProperties deviceProperties)
        {
            // The serial port settings are read only on devices with RS232/RS485 support, and each
            // port only when allowed.
            if (!deviceInfo.TsRs232Rs485)
                return;

            nativeTerminal.Device.GetDevId(value => deviceProperties.DeviceId = value);
            nativeTerminal.Device.GetBaudRate(value => deviceProperties.BaudRate = TerminalTypeExt.BaudRateFromInt(value));
            if (deviceInfo.TsRs232Allow)
                nativeTerminal.Device.GetEnableRs232(value => deviceProperties.EnableRs232 = value);
            if (deviceInfo.TsRs485Allow)
                nativeTerminal.Device.GetEnableRs485(value => deviceProperties.EnableRs485 = value);
        }

        /// <summary>
        /// Doors and their readers are read by the Number stored in the door's own settings.
        /// </summary>
        private IEnumerable<Tuple<AccessPointProperties, ReaderProperties>> LoadPunktiDostupaSettings()
        {
            // SelfWithChildren may include the container itself, so the container is kept when it
            // is itself an access point.
            var accessPoints = container.SelfWithChildren().Where(item => item.Type == EType.AccessPoint).ToList();
            for (var i = 0; i < accessPoints.Count; i++)
            {
                var element = accessPoints[i];
                var accessPointProperties = JsonConvert.DeserializeObject<AccessPointProperties>(element.Element.GetSettings());

                var doorNumber = accessPointProperties.Number;

                // These two values go into the class dictionaries, not the properties.
                // ApplyPunktiDostupaSettings compares zone IDs against them.
                nativeTerminal.Device.GetValidTZ(value => dicRabotaDveriVoVremennoyZone[doorNumber] = value,
                    doorNumber);
                nativeTerminal.Device.GetKeepOpenTimeZone(
                    value => dicRazblokirovkaDveriPoVremennoyZone[doorNumber] = value, doorNumber);
                nativeTerminal.Device.GetDoorDrivertime(value => accessPointProperties.DoorUnlockTimeout = value,
                    doorNumber);
                nativeTerminal.Device.GetDoorCloseAndLock(value => accessPointProperties.CloseBySensor = value,
                    doorNumber);
                nativeTerminal.Device.GetDoorSensorType(value => accessPointProperties.TipDatchika = value, doorNumber);
                nativeTerminal.Device.GetDoorDetectortime(
                    value => accessPointProperties.TrevogaDverOstavlenaOtkritoyCherez = value, doorNumber);
                // The duress and emergency codes are read only when the device supports them.
                if (deviceInfo.PdExtraAccessCodeUnderForce)
                    nativeTerminal.Device.GetDoorForcePassWord(value => accessPointProperties.KodDostupaPodPrinujdeniem = value,
                        doorNumber);
                if (deviceInfo.PdExtraEmergencyCode)
                    nativeTerminal.Device.GetDoorEmergencyCode(value => accessPointProperties.EmergencyCode = value,
                        doorNumber);
                nativeTerminal.Device.GetDoorMultiCardOpen(value => accessPointProperties.MultiCardOpenDoor = value,
                    doorNumber);

                yield return new Tuple<AccessPointProperties, ReaderProperties>(accessPointProperties,
                    LoadReaderSettings(element));
            }
        }

        /// <summary>
        /// Returns null when the door has no reader child. Otherwise the door's Number picks the
        /// reader values on the device.
        /// </summary>
        private ReaderProperties LoadReaderSettings(IElementContainer accessPoint)
        {
            var properties = GetReaderProperties(accessPoint);
            if (properties == null)
                return null;

            var number = JsonConvert.DeserializeObject<AccessPointProperties>(accessPoint.Settings).Number;

            nativeTerminal.Device.GetDoorIntertime(value => properties.ReadingDelay = value, number);
            nativeTerminal.Device.GetDoorVerifyType(value => properties.IdentificationMode = value, number);

            return properties;
        }

        private void LoadWiegandOutputSettings(AccessControlPanelProperties deviceProperties)
        {
            if (!deviceInfo.FWiegandOut)
                return;

            // FCustomWiegand decides how the device's format string maps back to a WOFormat value.
            nativeTerminal.Device.GetWOFormat(value =>
                deviceProperties.WOFormat = TerminalTypeExt.WOFormatFromStr(deviceInfo.FCustomWiegand, value));
            nativeTerminal.Device.GetWOPulseInterval(value => deviceProperties.WOPulseInterval = value);
            nativeTerminal.Device.GetWOPulseWidth(value => deviceProperties.WOPulseWidth = value);
            nativeTerminal.Device.GetWOSiteCode(value => deviceProperties.WOSiteCode = value);
            nativeTerminal.Device.GetWOFailedID(value => deviceProperties.WOFailedID = value);
            nativeTerminal.Device.GetWOType(value => deviceProperties.WOType = (TerminalWiegandDataType) value);
        }

        private void LoadWiegandInputSettings(AccessControlPanelProperties deviceProperties)
        {
            if (deviceInfo.TsWiegandEnterFormatType)
            {
                // The device's auto-match flag is turned into Auto or Manual.
                nativeTerminal.Device.GetWIAutoMatch(value =>
                    deviceProperties.WIFormatType = value ? TerminalWiegandType.Auto : TerminalWiegandType.Manual);
                nativeTerminal.Device.GetWIFormat(value => deviceProperties.WIFormat = value);
            }

            if (!deviceInfo.TsWiegandEnter)
                return;

            nativeTerminal.Device.GetWIBitsCount(value => deviceProperties.WIBitsCount = value);
            nativeTerminal.Device.GetWIPulseInterval(value => deviceProperties.WIPulseInterval = value);
            nativeTerminal.Device.GetWIPulseWidth(value => deviceProperties.WIPulseWidth = value);
            nativeTerminal.Device.GetWIType(value => deviceProperties.WIType = (TerminalWiegandDataType) value);
        }

        private void LoadBioSettings(AccessControlPanelProperties deviceProperties)
        {
            if (deviceInfo.FMaxOtpechatkov <= 0)
                return;

            // An algorithm value of 9 gives ZK9, and any other value gives ZK10.
            nativeTerminal.Device.GetAlgoVersion(value => deviceProperties.AlgoVersion = value == 9
                ? FingerPrintType.ZK9
                : FingerPrintType.ZK10);
            nativeTerminal.Device.GetVThreshold(
                value => deviceProperties.BioThresholdOneToOne = value.ThresholdOneToOneFromInt());
            nativeTerminal.Device.GetMThreshold(value => deviceProperties.BioThresholdOneToN = value.ThresholdOneToNFromInt());
        }

        private void LoadSoundSettings(AccessControlPanelProperties deviceProperties)
        {
            if (deviceInfo.TsEffectingButtonsSound)
                nativeTerminal.Device.GetButtonsSound(value => deviceProperties.ButtonsSound = value);

            if (deviceInfo.TsEffectingVoiceMessages)
                nativeTerminal.Device.GetVoice(value => deviceProperties.Voice = value);

            if (deviceInfo.TsEffectingVolume)
                nativeTerminal.Device.GetVolume(value => deviceProperties.Volume = value);
        }

        private void LoadSkudSettings(AccessControlPanelProperties deviceProperties)
        {
            nativeTerminal.Device.GetWatchDog(value => deviceProperties.WatchDog = value);
            nativeTerminal.Device.GetBackupTime(value => deviceProperties.BackupTime = value);
        }

        /// <summary>
        /// With true, the appliers run inside their own Start/Run batch; with false, they are
        /// called directly. They always run in the given order.
        /// </summary>
        private void RunBatchSetterIfNeed(bool isNeedBatchSetter, params Action[] settingsApplier)
        {
            if (isNeedBatchSetter)
                nativeTerminal.Device.StartBatchParamsSetter(canceler);

            settingsApplier.ForEach(action => action());

            if (isNeedBatchSetter)
                nativeTerminal.Device.RunBatchParamsSetter();
        }

        /// <summary>
        /// Takes ConnectionProperties, and receives the AccessControlPanelProperties objects from
        /// UploadSettings.
        /// </summary>
        private void ApplyCommPassword(ConnectionProperties deviceProperties,
            ConnectionProperties prevDeviceProperties)
        {
            SetIfNeedParameter(deviceProperties.ConnectionPassword, prevDeviceProperties.ConnectionPassword,
                () =>
                {
                    nativeTerminal.Device.SetComPwd(deviceProperties.ConnectionPassword);
                    deviceProperties.ConnectionPassword = deviceProperties.ConnectionPassword;
                });
        }

        private void ApplyConnectionSettings(AccessControlPanelProperties deviceProperties,
            AccessControlPanelProperties prevDeviceProperties)
        {
            // The IP address, gateway and netmask are each written only when they differ from the
            // device's current value.
            SetIfNeedParameter(deviceProperties.Ip, prevDeviceProperties.Ip,
                () => nativeTerminal.Device.SetDeviceIP(deviceProperties.Ip, true));
            SetIfNeedParameter(deviceProperties.Gateway, prevDeviceProperties.Gateway,
                () => nativeTerminal.Device.SetGateway(deviceProperties.Gateway));
            SetIfNeedParameter(deviceProperties.Netmask, prevDeviceProperties.Netmask,
                () => nativeTerminal.Device.SetNetmask(deviceProperties.Netmask));
        }

        private void ApplyRsSettings(AccessControlPanelProperties deviceProperties,
            AccessControlPanelProperties prevDeviceProperties)
        {
            if (!deviceInfo.TsRs232Rs485)
                return;

            // When the ID changes, both the device parameter and the wrapper's DeviceID are
            // updated.
            SetIfNeedParameter(deviceProperties.DeviceId, prevDeviceProperties.DeviceId,
                () =>
                {
                    nativeTerminal.Device.SetDevID(deviceProperties.DeviceId);
                    nativeTerminal.Device.DeviceID = deviceProperties.DeviceId;
                });
            SetIfNeedParameter(deviceProperties.BaudRate, prevDeviceProperties.BaudRate,
                () => nativeTerminal.Device.SetBaudRate(deviceProperties.BaudRate));
            if (deviceInfo.TsRs232Allow)
                SetIfNeedParameter(deviceProperties.EnableRs232, prevDeviceProperties.EnableRs232,
                    () => nativeTerminal.Device.SetEnableRs232(deviceProperties.EnableRs232));
            if (deviceInfo.TsRs485Allow)
                SetIfNeedParameter(deviceProperties.EnableRs485, prevDeviceProperties.EnableRs485,
                    () => nativeTerminal.Device.SetEnableRs485(deviceProperties.EnableRs485));
        }

        /// <summary>
        /// For each access point, the desired settings from its JSON are compared with the values
        /// read from the device for the same door number. Only differing values are written.
        /// Time-zone settings compare device IDs from dicVremennieZoni with the IDs in the two door
        /// dictionaries.
        /// </summary>
        private void ApplyPunktiDostupaSettings(
            Dictionary
                <AccessPointProperties, ReaderProperties> prevPropertieses)
        {
            foreach (var item in container.Children.Expand(item => item.Children)
                .Where(item => item.Type == EType.AccessPoint).ToList())
            {
                // The door number comes from GetNumber, as the getters used it.
                var doorNumber = item.GetNumber();
                // The previous values are found by matching the door Number read from the device.
                var prevAccessPoint = prevPropertieses.Keys.FirstOrDefault(item1 => item1.Number == doorNumber);

                var accessPointProperties =
                    JsonConvert.DeserializeObject<AccessPointProperties>(item.Settings);

                // A set zone Oid is turned into the device ID assigned by
                // CreatePullZKVremennieZoni. No zone gives 0, the ID reserved for the Never zone.
                var idVremennoyZoniDliaRaboti = accessPointProperties.WorkByTimeZone != null
                    ? dicVremennieZoni[accessPointProperties.WorkByTimeZone].ID
                    : 0;
                if (accessPointProperties.WorkByTimeZone == null)
                    accessPointProperties.WorkByTimeZone = vzNever.Oid;
                SetIfNeedParameter(idVremennoyZoniDliaRaboti, dicRabotaDveriVoVremennoyZone[doorNumber],
                    () => nativeTerminal.Device.SetDoorValidTz(doorNumber, idVremennoyZoniDliaRaboti));

                // Same translation for the keep-open zone, compared against
                // dicRazblokirovkaDveriPoVremennoyZone.
                var idVremennoyZoniDliaRazblokirovki = accessPointProperties.UnblockByTimeZone != null
                    ? dicVremennieZoni[accessPointProperties.UnblockByTimeZone].ID
                    : 0;
                if (accessPointProperties.UnblockByTimeZone == null)
                    accessPointProperties.UnblockByTimeZone = vzNever.Oid;
                SetIfNeedParameter(idVremennoyZoniDliaRazblokirovki,
                    dicRazblokirovkaDveriPoVremennoyZone[doorNumber],
                    () => nativeTerminal.Device.SetDoorKeepOpenTimeZone(doorNumber,
                        idVremennoyZoniDliaRazblokirovki));

                SetIfNeedParameter(accessPointProperties.DoorUnlockTimeout, prevAccessPoint.DoorUnlockTimeout,
                    () =>
                        nativeTerminal.Device.SetDoorDrivertime(doorNumber,
                            accessPointProperties.DoorUnlockTimeout));

                var readerProperties = GetReaderProperties(item);

                // This is the same key object found above, so indexing returns the reader values
                // read for that door, or null.
                var prevReaderProperties = prevPropertieses[prevAccessPoint];

                // The reader is compared only when both the desired and the previous reader values
                // exist. An identification mode of None is never written.
                if (prevReaderProperties != null && readerProperties != null)
                {
                    SetIfNeedParameter(readerProperties.ReadingDelay, prevReaderProperties.ReadingDelay,
                        () =>
                            nativeTerminal.Device.SetDoorIntertime(doorNumber, readerProperties.ReadingDelay));
                    if (readerProperties.IdentificationMode != EIdentificationMode.None)
                        SetIfNeedParameter(readerProperties.IdentificationMode, prevReaderProperties.IdentificationMode,
                            () =>
                                nativeTerminal.Device.SetDoorVerifyType(doorNumber,
                                    readerProperties.IdentificationMode.ToPullZK()));
                }

                SetIfNeedParameter(accessPointProperties.CloseBySensor, prevAccessPoint.CloseBySensor,
                    () =>
                        nativeTerminal.Device.SetDoorCloseAndLock(doorNumber, accessPointProperties.CloseBySensor));

                SetIfNeedParameter(accessPointProperties.TipDatchika, prevAccessPoint.TipDatchika,
                    () =>
                        nativeTerminal.Device.SetDoorSensorType(doorNumber,
                            accessPointProperties.TipDatchika.ConvertPolojDveriToPullZK()));

                SetIfNeedParameter(accessPointProperties.TrevogaDverOstavlenaOtkritoyCherez,
                    prevAccessPoint.TrevogaDverOstavlenaOtkritoyCherez,
                    () =>
                        nativeTerminal.Device.SetDoorDetectortime(doorNumber,
                            accessPointProperties.TrevogaDverOstavlenaOtkritoyCherez));

                SetIfNeedParameter(accessPointProperties.KodDostupaPodPrinujdeniem,
                    prevAccessPoint.KodDostupaPodPrinujdeniem,
                    () =>
                        nativeTerminal.Device.SetDoorForcePassWord(doorNumber,
                            accessPointProperties.KodDostupaPodPrinujdeniem));

                SetIfNeedParameter(accessPointProperties.EmergencyCode,
                    prevAccessPoint.EmergencyCode,
                    () =>
                        nativeTerminal.Device.SetDoorEmergencyCode(doorNumber,
                            accessPointProperties.EmergencyCode));

                // The first-card setting is written only when it is set in the door settings.
                if ( accessPointProperties.FirstCardOpenDoor.HasValue )
                    SetIfNeedParameter(accessPointProperties.FirstCardOpenDoor,
                        prevAccessPoint.FirstCardOpenDoor,
                        () =>
                            nativeTerminal.Device.SetFirstCardOpenDoor(doorNumber,
                                accessPointProperties.FirstCardOpenDoor.Value));

                SetIfNeedParameter(accessPointProperties.MultiCardOpenDoor,
                    prevAccessPoint.MultiCardOpenDoor,
                    () =>
                        nativeTerminal.Device.SetDoorMultiCardOpenDoor(doorNumber,
                            accessPointProperties.MultiCardOpenDoor));


                // On devices without Wiegand input format types, each door's reader I/O state is
                // kept in IOStatesDict across runs. A door seen for the first time is seeded with
                // 0, so state 1 is written once; later runs find 1 and skip the write.
                if ( ! deviceInfo.TsWiegandEnterFormatType )
                {
                    if ( ! dataTransaction.IOStatesDict.ContainsKey(doorNumber) )
                        dataTransaction.IOStatesDict.Add(doorNumber, 0);
                
                    int newState = 1;
                    int oldState = dataTransaction.IOStatesDict[doorNumber];

                    SetIfNeedParameter(newState, oldState, () => nativeTerminal.Device.SetReaderIOState(doorNumber, newState));

                    dataTransaction.IOStatesDict[doorNumber] = newState;
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException for anything that is not an access point. Returns null when the
        /// access point has no Reader child.
        /// </summary>
        private static ReaderProperties GetReaderProperties(IElementContainer accessPoint)
        {
            if (accessPoint.Type != EType.AccessPoint)
                throw new ArgumentException();

            var readerContainer = accessPoint.Children.FirstOrDefault(item => item.Type == EType.Reader);
            return readerContainer != null
                ? JsonConvert.DeserializeObject<ReaderProperties>(readerContainer.Settings)
                : null;
        }

        private void ApplySoundSettings(AccessControlPanelProperties properties,
            AccessControlPanelProperties prevDeviceProperties, bool fullUpload)
        {
            // The sound settings are written only on a full upload, and each only when the device
            // supports it.
            if (deviceInfo.TsEffectingButtonsSound & fullUpload)
                SetIfNeedParameter(properties.ButtonsSound, prevDeviceProperties.ButtonsSound,
                    () => nativeTerminal.Device.SetButtonsSound(properties.ButtonsSound));
            if (deviceInfo.TsEffectingVoiceMessages & fullUpload)
                SetIfNeedParameter(properties.Voice, prevDeviceProperties.Voice,
                    () => nativeTerminal.Device.SetVoice(properties.Voice));
            if (deviceInfo.TsEffectingVolume & fullUpload)
                SetIfNeedParameter(properties.Volume, prevDeviceProperties.Volume,
                    () => nativeTerminal.Device.SetVolume(properties.Volume));
        }

        private void ApplyBioSettings(AccessControlPanelProperties properties,
            AccessControlPanelProperties prevDeviceProperties)
        {
            // The fingerprint thresholds are written only on devices with fingerprint capacity.
            if (deviceInfo.FMaxOtpechatkov <= 0)
                return;

            SetIfNeedParameter(properties.BioThresholdOneToN, prevDeviceProperties.BioThresholdOneToN,
                () => nativeTerminal.Device.SetMThreshold(properties.BioThresholdOneToN));
            SetIfNeedParameter(properties.BioThresholdOneToOne, prevDeviceProperties.BioThresholdOneToOne,
                () => nativeTerminal.Device.SetVThreshold(properties.BioThresholdOneToOne));
        }

        private void ApplyTerminalWiegandInputSettings(AccessControlPanelProperties properties,
            AccessControlPanelProperties prevDeviceProperties)
        {
            if (deviceInfo.TsWiegandEnterFormatType)
            {
                SetIfNeedParameter(properties.WIFormatType, prevDeviceProperties.WIFormatType,
                    () =>
                        nativeTerminal.Device.SetWIAutoMatch(properties.WIFormatType ==
                                                             TerminalWiegandType.Auto));

                // The desired format string is derived from the type and format before comparing,
                // so the comparison is against what the device would report.
                var format = SdkCommon.ConvertFromWiegandFormatType(
                    properties.WIFormatType,
                    properties.WIFormat);
                SetIfNeedParameter(format, prevDeviceProperties.WIFormat,
                    () => nativeTerminal.Device.SetWIFormat(format));
            }

            if (!deviceInfo.TsWiegandEnter)
                return;

            SetIfNeedParameter(properties.WIBitsCount, prevDeviceProperties.WIBitsCount,
                () => nativeTerminal.Device.SetWIBitsCount(properties.WIBitsCount));
            SetIfNeedParameter(properties.WIPulseInterval, prevDeviceProperties.WIPulseInterval,
                () => nativeTerminal.Device.SetWIPulseInterval(properties.WIPulseInterval));
            SetIfNeedParameter(properties.WIPulseWidth, prevDeviceProperties.WIPulseWidth,
                () => nativeTerminal.Device.SetWIPulseWidth(properties.WIPulseWidth));
            SetIfNeedParameter(properties.WIType, prevDeviceProperties.WIType,
                () => nativeTerminal.Device.SetWIType((int) properties.WIType));
        }

        private void ApplyTerminalWiegandOutputSettings(AccessControlPanelProperties properties,
            AccessControlPanelProperties prevDeviceProperties)
        {
            // Wiegand output settings are skipped entirely on devices without Wiegand output.
            if (!deviceInfo.FWiegandOut)
                return;

            SetIfNeedParameter(properties.WOFormat, prevDeviceProperties.WOFormat,
                () => nativeTerminal.Device.SetWOFormat(deviceInfo.FCustomWiegand, properties.WOFormat));
            SetIfNeedParameter(properties.WOPulseInterval, prevDeviceProperties.WOPulseInterval,
                () => nativeTerminal.Device.SetWOPulseInterval(properties.WOPulseInterval));
            SetIfNeedParameter(properties.WOPulseWidth, prevDeviceProperties.WOPulseWidth,
                () => nativeTerminal.Device.SetWOPulseWidth(properties.WOPulseWidth));
            SetIfNeedParameter(properties.WOSiteCode, prevDeviceProperties.WOSiteCode,
                () => nativeTerminal.Device.SetWOSiteCode(properties.WOSiteCode));
            SetIfNeedParameter(properties.WOFailedID, prevDeviceProperties.WOFailedID,
                () => nativeTerminal.Device.SetWOFailedID(properties.WOFailedID));
            SetIfNeedParameter(properties.WOType, prevDeviceProperties.WOType,
                () => nativeTerminal.Device.SetWOType((int) properties.WOType));
        }

        private void ApplySkudSettings(AccessControlPanelProperties properties,
            AccessControlPanelProperties prevDeviceProperties)
        {
            // Only BackupTime is written here, although LoadSkudSettings also reads WatchDog.
            SetIfNeedParameter(properties.BackupTime, prevDeviceProperties.BackupTime,
                () => nativeTerminal.Device.SetBackupTime(properties.BackupTime));
        }

        /// <summary>
        /// Creates device zones for every zone used by the access points and installs them. It also
        /// fills dicVremennieZoni for the door settings applied next.
        /// </summary>
        private void SetupPunktiDostupaVremennieZoni(SdkWrapper sdk)
        {
            dicVremennieZoni = CreatePullZKVremennieZoni(sdk, GetAccessPointsTimeZones());
            nativeTerminal.Device.AddTimeZones(dicVremennieZoni.Values);
        }

        private IEnumerable<string> GetAccessPointsTimeZones()
        {
            var accessPoints = GetAccessPoints().Select(item => JsonConvert
                .DeserializeObject<AccessPointProperties>(item.Settings)).ToList();

            // Union removes duplicates and nulls are dropped. For example, door 1 with first-card
            // A, work A and no unblock zone, plus door 2 with work B, give {A, B}.
            return accessPoints.Select(item => item.UnblockByFirstCardTimeZone)
                .Union(accessPoints.Select(item => item.UnblockByTimeZone))
                .Union(accessPoints.Select(item => item.WorkByTimeZone))
                .Where(item => item != null);
        }

        /// <summary>
        /// Writes a parameter only when the desired value is set and differs from the previous one.
        /// A desired BackupTime of 5 against 3 calls the setter, 3 against 3 does not, and a null
        /// desired value never does.
        /// </summary>
        private static void SetIfNeedParameter<T>(T parameter, T parameterLatestTransaction,
            Action parameterSetter)
        {
            // Equals(parameter, null) also covers unset nullable values, since they box to null.
            if (Equals(parameter, null) || parameter.Equals(parameterLatestTransaction))
                return;

            parameterSetter();
        }

        private IEnumerable<IElementContainer> GetAccessPoints()
        {
            return container.SelfWithChildren().Where(item => item.Type == EType.AccessPoint).ToList();
        }


        private void ClearDataForIncrementUpload()
        {
            dataTransaction.DataTransaction = new LatestDataTransaction();
        }

        private void TurnOffOutputs()
        {
            // Outputs are numbered from 1. For example, FDopVihodov 3 turns off outputs 1, 2 and
            // 3, and 0 turns off none.
            Enumerable.Range(1, deviceInfo.FDopVihodov).ForEach(index => nativeTerminal.Device.TurnOffOutput(index));
        }

        private void ClearSkudSettings()
        {
            // Access control settings are reset to fixed values inside the batch that ClearDevice
            // starts.
            nativeTerminal.Device.SetWatchDog(true);
            nativeTerminal.Device.SetAntiPassback(0);
            nativeTerminal.Device.SetInterLock(0);
            nativeTerminal.Device.SetBackupTime(3);
            nativeTerminal.Device.SetDoor4ToDoor2(false);
        }

        /// <summary>
        /// The default zones are numbered as CreatePullZKVremennieZoni numbers all zones.
        /// </summary>
        private void SetupPunktiDostupaDefaultVremennieZoni()
        {
            // A separate SDK wrapper is opened because ClearDevice has no access to the
            // constructor's instance. It is disposed as soon as the zones are sent.
            using (var sdk = new SdkWrapper())
            {
                nativeTerminal.Device.AddTimeZones(CreatePullZKVremennieZoni(sdk, new[] { vzNever.Oid, vzAlways.Oid }).Values);
            }
        }
    }
}
