/*
 * Connects one Sagem terminal to the element tree. It owns the reader elements below it and tests
 * connectivity to set their status. It also imports terminal users as employees and turns terminal
 * log records into access and worktime events stored through TimexUnitOfWork. Every terminal call
 * goes through the sdkSagemGet factory. Realtime polling keeps its state in MemoryCache.Default: a
 * per-container key limits reads to one per second, and a key set by SetRealtimeId holds the UTC
 * time of the last read, so SetRealtimeId must run before GetRealtimeEvents. ReadChildren records
 * the settings it read with, so ReadChildrenIfNeed can skip re-reading when the T&A modes are
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using TallaRen.Timex.Common.Others;
using TallaRen.TimexInternal.Main;
using TallaRen.Timex.SagemPlugin.Common;
using TallaRen.Timex.SagemPlugin.Sagem.Properties;
using TallaRen.Timex.SagemPlugin.Sagem.UI;
using TallaRen.Timex.SagemPlugin.Sdk;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Events;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents;
using DostupRazreshen = TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupRazreshen;
using DostupZapreshen = TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupZapreshen;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Operation;
using Ralsalio.ValsaRen.Maci;
using MoreLinq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Gurock.SmartInspect;
using Newtonsoft.Json;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;

namespace TallaRen.Timex.SagemPlugin.Sagem.Elements
{
    internal sealed class DeviceElement : IElement, IComposite, IReconfigure, ICollectEvents, IStatusWithChildren, IRealtime, IImportData
    {
        /// <summary>
        /// User-editable device settings, filled by SetSettings through JSON PopulateObject and
        /// returned by GetSettings.
        /// </summary>
        private readonly DeviceProperties properties = new DeviceProperties();
        /// <summary>
        /// Service-side state; the constructor replaces it from JSON when given a non-empty string,
        /// and ReadChildren stores in it the settings last used to read the readers.
        /// </summary>
        private readonly DeviceServiceSettings serviceSettings = new DeviceServiceSettings();
        /// <summary>
        /// Only ReaderElement children are kept; other element types passed to the constructor are
        /// dropped.
        /// </summary>
        private readonly List<ReaderElement> children;
        private readonly Func<ISagemSdk> sdkSagemGet;
        /// <summary>
        /// Timeout in milliseconds handed to the canceler after each connection test.
        /// </summary>
        private const int StatusRequestTimeout = 500;
        /// <summary>
        /// Used twice: as the one-second pause between realtime reads for a container and as the
        /// overlap subtracted from the start of each read window.
        /// </summary>
        private const int RealtimeDelayMs = 1000;
        /// <summary>
        /// Lifetime in seconds of the last-check cache entry; if no read renews it within that
        /// time, it expires.
        /// </summary>
        private const int MaxRealtimeDelaySec = 10;
        private const int BatchSize = 300;
        /// <summary>
        /// MemoryCache key under which the UTC time of the last realtime read is kept; set by
        /// SetRealtimeId.
        /// </summary>
        private string lastEventCheckId;

        public DeviceElement(string id, string name, string serviceSettings, IEnumerable<IElementContainer> itemChildren, Func<ISagemSdk> sdkSagemGet)
        {
            Id = id;
            Name = name;
            this.sdkSagemGet = sdkSagemGet;
            children = itemChildren.Select(item => item.Element).OfType<ReaderElement>().ToList();
            if (!string.IsNullOrEmpty(serviceSettings)) this.serviceSettings = JsonConvert.DeserializeObject<DeviceServiceSettings>(serviceSettings);
        }

        /// <summary>
        /// Reads every stored record from SagemSdk.MinDateTime up to now and saves the events to
        /// the database inside CreateEvents. Only then does it clear the terminal log, so an
        /// exception while saving leaves the records on the terminal. The result is empty because
        /// the events are already persisted.
        /// </summary>
        public IEnumerable<Event> GetEvents(IElementContainer elementContainer, DateTime timeLoadTo, TimeZoneInfo pluginTimeZone,
            ILifetimeInfo lifetimeInfo)
        {
            CreateEvents(elementContainer, pluginTimeZone, SagemSdk.MinDateTime);
            sdkSagemGet().ClearEvents();
            return Enumerable.Empty<Event>();
        }

        public IEnumerable<IElement> GetChildren()
        {
            return children;
        }

        public string Id { get; }

        public string Name { get; }
        public EType Type => EType.Device;
        public EStatus Status { get; set; }
        public void SetSettings(string settings) => JsonConvert.PopulateObject(settings, properties);

        public string GetSettings() => JsonConvert.SerializeObject(properties);

        public string GetServiceSettings() => JsonConvert.SerializeObject(serviceSettings);

        /// <summary>
        /// Copies terminal users into employees matched by Pin. Unknown users are created, known
        /// ones are updated, and all changes are committed once after the loop. Nothing happens
        /// unless ImportEmployees is set.
        /// </summary>
        public void ImportData(IElementContainer elementContainer, string settingsString, ILifetimeInfo lifetimeInfo)
        {
            var importSettings = JsonConvert.DeserializeObject<ImportSettings>(settingsString);
            if (!importSettings.ImportEmployees) return;
            using (var uow = TimexUnitOfWork.CreateAuditTimexUnitOfWork("Scheduler"))
            {
                // ToDictionary throws if two stored employees share a Pin.
                var employeesDict = uow.ControllerEmployees.Collection.ToDictionary(item => item.Pin);
                foreach (var terminalUser in sdkSagemGet().GetUsersFromTerminal())
                {
                    if (!employeesDict.ContainsKey(terminalUser.Id))
                    {
                        // The terminal's FirstName becomes Name and its Name becomes LastName.
                        var xpoEmployee = uow.ControllerEmployees.Create();
                        xpoEmployee.Name = terminalUser.FirstName;
                        xpoEmployee.LastName = terminalUser.Name;
                        CopyProperties(xpoEmployee, terminalUser);
                        // CopyProperties has already set the Pin, so adding the new employee here
                        // keeps a repeated terminal user from creating a second record.
                        employeesDict.Add(xpoEmployee.Pin, xpoEmployee);
                    }
                    else CopyProperties(employeesDict[terminalUser.Id], terminalUser);
                }
                uow.CommitChangesWithConstraint();
            }
        }

        public SettingsControl GetSettingsControl() => new ImportDataControl();

        /// <summary>
        /// While the per-container key is in the cache, the call returns at once, so each container
        /// is read at most once per second.
        /// </summary>
        public IEnumerable<Event> GetRealtimeEvents(IElementContainer elementContainer, TimeZoneInfo pluginTimeZone, ICanceler canceler)
        {
            if (MemoryCache.Default.Contains(elementContainer.Id)) return Enumerable.Empty<Event>();
            // If the last-check entry has expired after ten seconds without a read, it is
            // re-created with the current time, so the window then starts one second before now.
            CheckMemoryCache();
            // The window starts one second before the last recorded check, converted from UTC to
            // the plugin zone. For example, a check stored at 09:00:05 UTC with a UTC+3 plugin
            // zone reads from 12:00:04, so consecutive windows overlap by one second.
            CreateEvents(elementContainer, pluginTimeZone, TimeZoneInfo.ConvertTime((DateTime)MemoryCache.Default.Get(lastEventCheckId), pluginTimeZone) - TimeSpan.FromMilliseconds(RealtimeDelayMs), true);
            // Stored after the read, so the next window begins from this call's time; setting it
            // also renews the ten-second expiry.
            MemoryCache.Default.Set(lastEventCheckId, DateTime.UtcNow, DateTimeOffset.Now + TimeSpan.FromSeconds(MaxRealtimeDelaySec));
            // Add does not overwrite an existing entry. The key is absent here because its
            // presence returns earlier, and it expires after one second.
            MemoryCache.Default.Add(elementContainer.Id, string.Empty, DateTimeOffset.Now + TimeSpan.FromMilliseconds(RealtimeDelayMs));
            return Enumerable.Empty<Event>();
        }

        /// <summary>
        /// Re-reads readers and registration points from the terminal, then records an
        /// ExtSysReconfigure operation for the stored object with this container's ID.
        /// </summary>
        public void Reconfigure(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            ReadChildren();
            using (var uow = TimexUnitOfWork.CreateAuditTimexUnitOfWork("Scheduler"))
            {
                var externalSystemObjectXpo = uow.FindObject<ExternalSystemObjectXPO>(new BinaryOperator("ID", elementContainer.Id));
                uow.ControllerOperations.Create(OperationTypeXPO.ETypes.ExtSysReconfigure, externalSystemObjectXpo);
                uow.CommitChangesWithConstraint();
            }
        }

        /// <summary>
        /// Any exception from TestConnect marks the elements Unreachable instead of propagating.
        /// </summary>
        public void UpdateStatus(IElementContainer elementContainer, ICanceler canceler)
        {
            try
            {
                sdkSagemGet().TestConnect();
                SetStatus(elementContainer, EStatus.Connected);
            }
            catch (Exception)
            {
                SetStatus(elementContainer, EStatus.Unreachable);
            }
            canceler.ThrowIfCancellationRequested(StatusRequestTimeout);
        }

        /// <summary>
        /// GetRealtimeEvents uses this id as a cache key, so this must be called first. Add leaves
        /// an existing entry for the same id unchanged.
        /// </summary>
        public void SetRealtimeId(string id)
        {
            lastEventCheckId = id;
            MemoryCache.Default.Add(lastEventCheckId, DateTime.UtcNow, DateTimeOffset.Now + TimeSpan.FromSeconds(MaxRealtimeDelaySec));
        }

        private void CheckMemoryCache()
        {
            if (!MemoryCache.Default.Contains(lastEventCheckId))
                MemoryCache.Default.Add(lastEventCheckId, DateTime.UtcNow, DateTimeOffset.Now + TimeSpan.FromSeconds(MaxRealtimeDelaySec));
        }

        /// <summary>
        /// Missing terminal values never clear stored ones. A card number is copied only if it
        /// parses as a non-zero ulong, so "0" or "A1" keep the old number. Expiry date and
        /// fingerprint templates are copied only when present.
        /// </summary>
        private static void CopyProperties(EmployerXPO employee, User user)
        {
            employee.Pin = user.Id;
            employee.Password = user.PinCode;
            ulong cardNumber;
            if (ulong.TryParse(user.CardSn, out cardNumber) && cardNumber != 0) employee.CardNumber = cardNumber;
            if (user.ExpiryDate != null) employee.CardValidEndDate = user.ExpiryDate;
            if (user.BioData1 != null) employee.SagemProps.FirstFingerWablon = user.BioData1?.SerializeFingerprint();
            if (user.BioData2 != null) employee.SagemProps.SecondFingerWablon = user.BioData2?.SerializeFingerprint();
        }

        /// <summary>
        /// Reads terminal records from timeFrom up to the current time in the plugin zone and
        /// writes them through one unit of work.
        /// </summary>
        private void CreateEvents(IElementContainer elementContainer, TimeZoneInfo pluginTimeZone, DateTime timeFrom, bool isRealtime = false)
        {
            using (var uow = new TimexUnitOfWork())
            {
                var extSysObj = uow.FindObject<ExternalSystemObjectXPO>(new BinaryOperator("ID", elementContainer.Id));
                // Collects all RegPoint elements under the stored object, at any depth, keyed by
                // ElementId; duplicate ids make ToDictionary throw.
                var regPoints = extSysObj
                    .Return(item => item.Children)
                    .Expand(item => item.Children)
                    .Where(item => item.Type == EType.RegPoint)
                    .ToDictionary(item => item.ElementId);
                // Keyed by the Pin's text so it can be matched against each record's UserId.
                var employees = uow.ControllerEmployees.Collection.ToDictionary(item => item.Pin.ToString());
                var terminalTimeZone = extSysObj.Plugin.TimeZone;
                // Each batch of 300 events is committed separately, so a failure leaves earlier
                // batches saved. The terminal's clock keeps the plugin's time zone (SyncDataTime), and
                // so do the times it is read between; the last check is kept in UTC.
                sdkSagemGet().GetEvents(timeFrom, TimeZoneInfo.ConvertTime(DateTime.UtcNow, pluginTimeZone)).Batch(BatchSize).ForEach(batch =>
                {
                    batch.ForEach(sagemEvent =>
                    {
                        // The terminal time is kept as read: the events record it in the terminal's
                        // time zone.
                        var eventTime = sagemEvent.Time;
                        // Records whose TAKey matches no registration point fall back to the first
                        // one the dictionary yields, or to null when there are none. Source then
                        // takes that point's Parent.
                        var regPointIn = regPoints.ContainsKey(sagemEvent.TAKey) ? regPoints[sagemEvent.TAKey] : regPoints.Values.FirstOrDefault();

                        // Only the entry action and the two denial actions produce events; other
                        // actions are ignored.
                        switch (sagemEvent.Type)
                        {
                            case LogAction.PeopleEnter:
                                // Entries by a user with no matching employee are skipped. A known
                                // user gets an access-allowed event plus worktime and area events
                                // for the same time.
                                if (employees.ContainsKey(sagemEvent.UserId))
                                {
                                    var employee = employees[sagemEvent.UserId];
                                    var allowAccessEvent = new DostupRazreshen.DostupRazreshenEvent1XPO(uow)
                                    {
                                        Source = regPointIn?.Parent,
                                        Employer = employee,
                                        Ident = AuthType.TimexPass,
                                        IsRealtime = isRealtime
                                    };
                                    allowAccessEvent.SetTZAndTimeInTZ(terminalTimeZone, eventTime);
                                    uow.CreateWorktimeAndOblastEvents(() => new WorktimeEvent2XPO(uow), item => { }, regPointIn, employee, terminalTimeZone, eventTime, isRealtime);
                                }
                                break;
                            // Both denial actions create an unknown-identifier event.
                            // AccessDeniedPass is recorded as a pass attempt and AccessDeniedAny
                            // as a fingerprint attempt.
                            case LogAction.AccessDeniedPass:
                            case LogAction.AccessDeniedAny:
                                var eventBadPass = new DostupZapreshen.NeizvestniyIdentificatorEvent1XPO(uow)
                                {
                                    Source = regPointIn?.Parent,
                                    Ident = sagemEvent.Type == LogAction.AccessDeniedPass ? AuthType.TimexPass : AuthType.TimexFingerprint,
                                    IsRealtime = isRealtime,
                                    IsTimeValid = true
                                };
                                eventBadPass.SetTZAndTimeInTZ(terminalTimeZone, eventTime);
                                break;
                        }
                    });
                    uow.CommitChangesWithConstraint();
                });
            }
        }

        private static void SetStatus(IElementContainer elementContainer, EStatus status)
        {
            // Sets the status on every element reached recursively through the container's
            // children.
            elementContainer.Return(item => item.Children).Expand(item => item.Children).ForEach(item => item.Element.Status = status);
        }

        internal void ReadChildrenIfNeed()
        {
            // Skips the terminal read when settings were recorded before and both the T&A mode and
            // the extended mode still match them.
            if (serviceSettings.PrevSettings != null && serviceSettings.PrevSettings.TAMode == properties.TAMode &&
                serviceSettings.PrevSettings.TAExtendedMode == properties.TAExtendedMode) return;
            ReadChildren();
        }

        private void ReadChildren()
        {
            // Guarantees that one reader exists; its id is the type name followed by 1, giving
            // "Device1".
            if (children.IsEmpty()) children.Add(new ReaderElement($"{Type}1", ResManager.Reader, Enumerable.Empty<IElementContainer>()));
            // IsTaModeSupported is set by FillSupportInfo, so a read after UploadSettings uses the
            // terminal's reported support.
            children.ForEach(item => item.ReadConfiguration(sdkSagemGet(), properties.IsTaModeSupported));
            // Recording the settings used lets ReadChildrenIfNeed skip the next read when the
            // modes are unchanged.
            serviceSettings.PrevSettings = properties.ToSdkDeviceSettings();
        }

        public void UploadSettings(ISagemSdk sdk)
        {
            // Support flags are refreshed from the terminal first; then the device settings and
            // the admin password are sent.
            FillSupportInfo(sdk);
            sdk.UploadSettings(properties.ToSdkDeviceSettings());
            sdk.ChangeAdminPassword(properties.AdminPassword);
        }

        private void FillSupportInfo(ISagemSdk sdk)
        {
            // Both setting names are queried in one call, and the result is looked up by the same
            // strings.
            var namesList = new[] {"time_and_attendance.tna_mode", "time_and_attendance.tna_extended_mode"};
            var support = sdk.CheckSettingsSupport(namesList);
            properties.IsTaModeSupported = support[namesList[0]];
            properties.IsTaExtendedModeSupported = support[namesList[1]];
        }
    }
}
