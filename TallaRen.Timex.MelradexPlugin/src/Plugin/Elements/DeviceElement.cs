/*
 * Connects one Melradex controller, reached through an IGalvoLor object, to the element model. It
 * loads archived events into the database, works out connection and relevance status for the
 * device and its children, sets the device clock, checks and flashes firmware, and uploads
 * configuration snapshots. Two objects carry state between calls. `properties` holds device
 * settings that are filled from JSON and reconciled with the device descriptor.
 * `pluginServiceSettings` holds the last loaded event number and the last uploaded snapshot.
 * UploadToDevice runs its steps in a fixed order: validate numbers, optionally reflash and clear,
 * reconcile the descriptor, upload against the stored snapshot, then refresh the realtime
 * subscription.
 */
namespace TallaRen.Timex.MelradexPlugin.Plugin.Elements
{
    using TallaRen.Timex.Common.DBObserver.WSDL;
    using TallaRen.Timex.Common.ExternalSystems;
    using TallaRen.Timex.Common.Others;
    using static TallaRen.Timex.Common.Others.FirmwaresUpdateManager;
    using TallaRen.Timex.Common.Service;
    using TallaRen.Timex.SDK.ExternalSystem;
    using TallaRen.Timex.SDK.ExternalSystem.Events;
    using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
    using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
    using TallaRen.Timex.SDKInternal.Common;
    using TallaRen.Timex.SDKService.SDKClasses;
    using TallaRen.Timex.Shared.CommonClasses;
    using TallaRen.Timex.Shared.Convertors;
    using TallaRen.Timex.Shared.XPO.ExternalSystems;
    using TallaRen.Timex.MelradexPlugin.Common;
    using TallaRen.Timex.MelradexPlugin.Common.DTO;
    using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
    using TallaRen.Timex.MelradexPlugin.Realtime;
    using TallaRen.Timex.MelradexPlugin.Realtime.EventsCreator;
    using TallaRen.Timex.MelradexPlugin.MelradexUploader.Snapshot;
    using TallaRen.GalvoLor;
    using TallaRen.GalvoLor.Communication;
    using TallaRen.GalvoLor.Data;
    using DevExpress.Data.Filtering;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Runtime.Caching;
    using System.ServiceModel;
    using System.Timers;
    using TallaRen.ArmoGet.ArmoLib.LinqEx;
    using Event = TallaRen.Timex.SDK.ExternalSystem.Events.Event;

    /// <summary>
    /// Each capability interface maps onto a small method here, and most of them delegate straight
    /// to the galvoLor instance.
    /// </summary>
    internal sealed class DeviceElement : IElement, IRealtime, IStatusWithChildren, ISynchronizeTime, IRestart, IUpdateFirmware, ICollectEvents, IReconfigure
    {
        private readonly IGalvoLor galvoLor;
        private readonly TimeZoneInfo timeZone;
        private readonly DeviceProperties properties = new DeviceProperties();
        /// <summary>
        /// GetFirmwareId returns this value for the firmware manager.
        /// </summary>
        private const string MelradexFirmwareId = "MelradexFirmware";
        /// <summary>
        /// Lifetime of the MemoryCache entry keyed by Id, which limits how often UpdateStatus
        /// queries the device.
        /// </summary>
        private const int RealtimeStep7Sec = 7;
        /// <summary>
        /// Devices whose firmware is older than this must already have exactly the bootloader
        /// version that the image carries; see LoadFirmware.
        /// </summary>
        private const uint FirmwareVersionWithBootloader = 5927;
        /// <summary>
        /// Replaced with a fresh instance on a full upload, which drops the stored snapshot and the
        /// last event number.
        /// </summary>
        private PluginServiceSettings pluginServiceSettings = new PluginServiceSettings();
        /// <summary>
        /// Kept between UpdateStatus calls, so the second-channel result stays reported while the
        /// cache entry suppresses re-checking.
        /// </summary>
        private bool notConnectedSecondChannel;

        /// <summary>
        /// A null serviceSettings keeps the defaults. Malformed JSON is logged and swallowed, so
        /// the settings may stay default or be partly filled.
        /// </summary>
        public DeviceElement(string id, string name, string serviceSettings, IGalvoLor sdk, TimeZoneInfo timeZoneInfo)
        {
            Id = id;
            Name = name;
            galvoLor = sdk;
            timeZone = timeZoneInfo;
            if (serviceSettings == null)
            {
                return;
            }

            try
            {
                // TypeNameHandling.Arrays matches GetServiceSettings, so the serialized service
                // settings round-trip through this constructor.
                JsonConvert.PopulateObject(serviceSettings, pluginServiceSettings, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Arrays });
            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }

        /// <summary>
        /// This is an iterator that only yields break, so none of the body runs until the caller
        /// enumerates the result. It writes events straight to the database and yields nothing.
        /// </summary>
        public IEnumerable<Event> GetEvents(IElementContainer elementContainer, DateTime timeLoadTo, TimeZoneInfo pluginTimeZone, ILifetimeInfo lifetimeInfo)
        {
            // If the device returns no event, the upper bound is 0.
            var lastNumber = galvoLor.ReadEvent(-1)?.Number ?? 0;
            using (var uow = new TimexUnitOfWork())
            {
                var elementXpo = uow.FindObject<ExternalSystemObjectXPO>(new BinaryOperator(ExpressionHelper.GetPropertyPath<ExternalSystemObjectXPO>(item => item.ID), elementContainer.Id));
                // Archive events between the stored LastEventNumber and lastNumber are parsed into
                // the database object matched by container Id. Cancellation is polled every 100
                // items.
                new EventsParser(uow, elementXpo, false).ParseEvents(new ArchiveEventsLoader(galvoLor, pluginServiceSettings.LastEventNumber, lastNumber).GetEvents().Where(item => item != null).DoStopRequestEvery(100, item => lifetimeInfo.Canceler.IsCancellationRequested));
            }

            // The bookmark moves forward only after an uncancelled run, so a cancelled load
            // rereads the same range next time.
            if (!lifetimeInfo.Canceler.IsCancellationRequested)
            {
                pluginServiceSettings.LastEventNumber = lastNumber;
            }

            yield break;
        }

        public string Id { get; }

        public string Name { get; }

        public EType Type => EType.DeviceMelradex;

        public EStatus Status { get; set; }

        /// <summary>
        /// PopulateObject overlays the JSON onto the existing properties, so keys that are absent
        /// keep their earlier values.
        /// </summary>
        public void SetSettings(string settings)
        {
            JsonConvert.PopulateObject(settings, properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(properties);
        }

        public string GetServiceSettings()
        {
            return JsonConvert.SerializeObject(pluginServiceSettings, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Arrays });
        }

        /// <summary>
        /// Always returns an empty sequence.
        /// </summary>
        public IEnumerable<Event> GetRealtimeEvents(IElementContainer elementContainer, TimeZoneInfo pluginTimeZone, ICanceler canceler)
        {
            return Enumerable.Empty<Event>();
        }

        public void Reconfigure(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            // A full upload, which clears the device first, using the time zone given to the
            // constructor.
            UploadToDevice(elementContainer, lifetimeInfo, timeZone, true);
        }

        public void Restart(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            galvoLor.Restart();
        }

        /// <summary>
        /// Device logging is switched off during the check and switched back on at the end. The
        /// device itself is queried at most once per 7-second cache window.
        /// </summary>
        public void UpdateStatus(IElementContainer elementContainer, ICanceler canceler)
        {
            galvoLor.DisableLogging();
            var status = EStatus.None;
            // Starts from the last second-channel result. When the flag is false the expression
            // yields status unchanged, which is None here.
            status |= notConnectedSecondChannel ? EStatus.NotConnectedSecondChannel : status;
            var childContainers = elementContainer.SelfWithChildren().ToList();
            try
            {
                // While the cache entry exists, the device is not queried and the child statuses
                // stay as they were.
                if (!MemoryCache.Default.Contains(Id))
                {
                    using (var cacheClient = CreateCacheClient().AsSafeDisposable())
                    {
                        // Check that we are connected to device through Second channel
                        notConnectedSecondChannel = string.IsNullOrEmpty(cacheClient.Instance.SafelyGetValue(item => item.Get(elementContainer.Id), null, ex => ex.Log()));
                        status |= notConnectedSecondChannel ? EStatus.NotConnectedSecondChannel : status;
                    }

                    // Keeping the actual firmware version to update the status of the firmware in UI
                    properties.FirmwareVersion = galvoLor.GetDescriptor().FirmwareVersion.ToString();

                    // Covers the device itself as well as its children, since the list came from
                    // SelfWithChildren.
                    childContainers.ForEach(item => item.Element.Status = galvoLor.IsRelevanceVersion ? EStatus.Relevant : EStatus.NotRelevantXmlHashAsBit);

                    // The entry is added only after every query succeeded. After an exception
                    // there is no entry, so the next call tries again.
                    MemoryCache.Default.Add(Id, string.Empty, DateTimeOffset.Now + TimeSpan.FromSeconds(RealtimeStep7Sec));
                }
            }
            catch
            {
                // On any failure, every container is marked NotConnected. The device's own status
                // becomes Connected when the second-channel flag is clear and NotConnected when it
                // is set.
                childContainers.ForEach(item => item.Element.Status = EStatus.NotConnected);
                status = (status & EStatus.NotConnectedSecondChannel) == EStatus.None ? EStatus.Connected : EStatus.NotConnected;
            }

            // In case the status of device is Connected we are gonna check if the status must become Relevant or Not Relevant
            if ((status & (EStatus.Connected | EStatus.NotConnected)) == EStatus.None && !galvoLor.IsRelevanceVersion)
            {
                elementContainer.Element.Status = EStatus.NotRelevantXmlHashAsBit;
            }
            else
            {
                // Example: no failure, relevant firmware and a working second channel leave status
                // None, giving Relevant. With the second channel missing, the status stays
                // NotConnectedSecondChannel.
                elementContainer.Element.Status = (status & (EStatus.NotConnectedSecondChannel | EStatus.Connected | EStatus.NotConnected)) == EStatus.None ? EStatus.Relevant : status;
            }

            galvoLor.SetLogging();
        }

        public void SynchronizeTime(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            using (SdkWrapper ss = new SdkWrapper())
            {
                // Server UTC time from the SDK service is converted into the device time zone
                // before it is written.
                galvoLor.SetTime(TimeZoneInfo.ConvertTime(ss.GetData(delegate(ISDKService service, string session) { return service.GetServerTimeUTC(session); }), timeZone));
            }
        }

        public string GetFirmwareId()
        {
            return MelradexFirmwareId;
        }

        public void UpdateFirmware(IElementContainer elementContainer, DeviceFirmwareInfo firmware, ILifetimeInfo lifetimeInfo)
        {
            LoadFirmware(firmware, lifetimeInfo);
        }

        public bool CheckFirmware(IElementContainer elementContainer, DeviceFirmwareInfo firmware)
        {
            // FirmwareData: First 4 bytes - LengthOfByteArray; Next 4 bytes - Version(unused); Next 2 bytes - CheckSum; Next 18 bytes - unused(almost)
            var firmwareSize = BitConverter.ToInt32(firmware.FirmwareData, 0);
            // The checksum is read at offset 8. The four bytes at offset 4 (the header version)
            // are not checked; firmware.Version is compared instead.
            var crc16 = BitConverter.ToUInt16(firmware.FirmwareData, 8);
            // The payload starts after a 128-byte header. Example: a 1128-byte array leaves 1000
            // payload bytes, so the size field must read 1000.
            var data = firmware.FirmwareData.Skip(128).ToArray();
            var crcComputed = Crc16Ccitt.ComputeChecksum(data);
            // All four conditions must hold. An array too short for the header makes BitConverter
            // throw instead of returning false.
            return firmware.Version == MelradexPlugin.SdkVersion && firmwareSize == data.Length && crc16 == crcComputed &&
                   firmware.DeviceModel == "ST-NC441";
        }

        public List<DeviceFirmwareInfo> GetDefaultFirmwares(IElementContainer elementContainer)
        {
            // Reads firmware descriptions from the embedded archive resource and then loads each
            // image's bytes from the file it names.
            return FirmwaresUpdateManager.GetFirmwaresInfoFromArchive(global::TallaRen.Timex.MelradexPlugin.Properties.Resources.FirmwaresPackage)
                .Do(item => item.FirmwareData = FirmwaresUpdateManager.LoadFirmwareFromFile(item.FileName))
                .Cast<DeviceFirmwareInfo>()
                .ToList();
        }

        /// <summary>
        /// lifetimeInfo may be null, which is how UploadToDevice calls it, so progress reporting is
        /// optional.
        /// </summary>
        private void LoadFirmware(DeviceFirmwareInfo firmware, ILifetimeInfo lifetimeInfo)
        {
            lifetimeInfo?.Progress.Report(10);
            var descriptor = galvoLor.GetDescriptor();
            // The image's required bootloader version is read at offset 28 of the header.
            var bootloaderVersion = BitConverter.ToUInt32(firmware.FirmwareData, 28);
            // Example: device firmware 5900 with bootloader 3 and an image needing 4 is rejected.
            // Device firmware 6000 with bootloader 5 and an image needing 4 passes.
            if (descriptor.FirmwareVersion < FirmwareVersionWithBootloader && descriptor.BootloaderVersion != bootloaderVersion
                || descriptor.BootloaderVersion < bootloaderVersion)
            {
                throw new MelradexPluginException(string.Format(ResManager.NotRelevantBootloaderVersion, bootloaderVersion));
            }

            lifetimeInfo?.Progress.Report(20);
            galvoLor.UpdateFirmware(firmware.FirmwareData);
            lifetimeInfo?.Progress.Report(80);
            // The returned descriptor is discarded. The call is made so that
            // properties.FirmwareVersion reflects the flashed device.
            GetDescriptor(); // Getting descriptor to update firmware properties
            // The version strings must match exactly, otherwise the flash is treated as failed.
            if (properties.FirmwareVersion != firmware.Version)
            {
                throw new MelradexPluginException(ResManager.FirmwareUpdateFail);
            }
        }

        private TimeSpan GetPushStatusInterval()
        {
            // Three push intervals. Example: an interval of 10 gives 30 seconds.
            return TimeSpan.FromSeconds(properties.PushStatusInterval * 3);
        }

        internal void SetControllerNumber(int number)
        {
            properties.ControllerNumber = (uint)number;
        }

        private static CacheServiceClient CreateCacheClient()
        {
            // Opens a named pipe to the local device cache service; the endpoint path includes the
            // computer name.
            return new CacheServiceClient(new NetNamedPipeBinding(NetNamedPipeSecurityMode.None), new EndpointAddress(string.Format("net.pipe://localhost/Timex/TimexDeviceCache/{0}/", SharedStatic.ComputerName)));
        }

        /// <summary>
        /// Reconciles `properties` with a copy of the device descriptor, field by field. Firmware
        /// version and MAC always come from the device. The copy is returned only when its editable
        /// fields differ from the device; otherwise the result is null.
        /// </summary>
        private Descriptor GetDescriptor()
        {
            var deviceDescriptor = galvoLor.GetDescriptor();
            // The copy is edited so that deviceDescriptor stays available for the comparison at
            // the end.
            var newDescriptor = deviceDescriptor.Copy();
            // IPAddress.Parse throws if a stored address string is not a valid address.
            SetProperty(newDescriptor, desc => desc.IP.ToString(),
                (desc, ip) => desc.IP = IPAddress.Parse(ip), properties, prop => properties.Ip, (prop, ip) => prop.Ip = ip);
            SetProperty(newDescriptor, desc => desc.Port,
                (desc, port) => desc.Port = port, properties, prop => properties.Port, (prop, port) => prop.Port = port);
            SetProperty(newDescriptor, desc => desc.Mask.ToString(),
                (desc, mask) => desc.Mask = IPAddress.Parse(mask), properties, prop => properties.Netmask, (prop, mask) => prop.Netmask = mask);
            SetProperty(newDescriptor, desc => desc.Gateway.ToString(),
                (desc, gateway) => desc.Gateway = IPAddress.Parse(gateway), properties, prop => properties.Gateway, (prop, gateway) => prop.Gateway = gateway);
            SetProperty(newDescriptor, desc => desc.ServerIP.ToString(),
                (desc, ip) => desc.ServerIP = IPAddress.Parse(ip), properties, prop => properties.ServerIp, (prop, ip) => prop.ServerIp = ip);
            SetProperty(newDescriptor, desc => desc.ServerPort,
                (desc, port) => desc.ServerPort = port, properties, prop => properties.ServerPort, (prop, port) => prop.ServerPort = port);
            SetProperty(newDescriptor, desc => desc.Number,
                (desc, controllerNumber) => desc.Number = controllerNumber, properties, prop => properties.ControllerNumber, (prop, controllerNumber) => prop.ControllerNumber = controllerNumber);
            SetProperty(newDescriptor, desc => desc.PushStatusInterval,
                (desc, interval) => desc.PushStatusInterval = interval, properties, prop => properties.PushStatusInterval, (prop, interval) => prop.PushStatusInterval = interval);
            properties.FirmwareVersion = newDescriptor.FirmwareVersion.ToString();
            properties.MacAddress = new PhysicalAddress(newDescriptor.MacAddress).ToString();
            
            return !deviceDescriptor.EqualsEditableProperties(newDescriptor) ? newDescriptor : null;
        }

        /// <summary>
        /// A device property still at its default (null for strings, zero for numbers) is filled
        /// from the descriptor. Any other value overrides the descriptor field. Example: Port 0
        /// with the device on 5000 makes Port 5000, while Port 6000 writes 6000 into the copy.
        /// </summary>
        private static void SetProperty<T>(Descriptor descriptor, Func<Descriptor, T> getDescProp, Action<Descriptor, T> setDescProp, DeviceProperties deviceProps, Func<DeviceProperties, T> getDeviceProp, Action<DeviceProperties, T> setDeviceProp)
        {
            if (EqualityComparer<T>.Default.Equals(getDeviceProp(deviceProps), default(T)))
            {
                setDeviceProp(deviceProps, getDescProp(descriptor));
            }
            else
            {
                setDescProp(descriptor, getDeviceProp(deviceProps));
            }
        }

        public void UploadToDevice(IElementContainer device, ILifetimeInfo lifetimeInfo, TimeZoneInfo timeZoneInfo, bool isFullUpload = false)
        {
            // Validation runs first, so nothing is sent to the device when numbers clash.
            ValidateDuplicateNumbers(device);
            if (isFullUpload)
            {
                // A never-synchronized device without relevant firmware is first flashed with the
                // first bundled firmware.
                if (device.SynchronizationStatus == ESynchronizationStatus.NotSynchronized && !galvoLor.IsRelevanceVersion)
                {
                    lifetimeInfo.Progress.Report(1);
                    LoadFirmware(GetDefaultFirmwares(null).First(), null);
                }

                galvoLor.ClearAll();
                // The reset clears the stored snapshot, so the comparer sees no previous upload
                // after ClearAll.
                pluginServiceSettings = new PluginServiceSettings();
            }

            var actualDescriptor = GetDescriptor();
            // The snapshot is built with the reconciled controller number, because GetDescriptor
            // may have filled it from the device.
            var data = new SnapshotBuilder(device, properties.ControllerNumber).BuildSnapshot();
            var comparer = new SnapshotComparer(pluginServiceSettings.Data, data);
            var uploader = new SnapshotUploader(galvoLor, comparer) { Descriptor = actualDescriptor };
            uploader.UploadSettings(lifetimeInfo);
            // The snapshot is stored only after UploadSettings returns. If the upload throws, the
            // next run compares against the old data again.
            pluginServiceSettings.Data = data;
            SetRealtimeSettings();
            RealtimeServiceSingleton.Instance.Update(device.Id, galvoLor.RealtimeConnectionProperties, GetStatusPushLivetime());
            // actualDescriptor is null when nothing changed, so the nullable comparison is true
            // and push control is set again.
            if (actualDescriptor?.PushOn != properties.IsMonitoringEnabled)
            {
                galvoLor.SetPushControl(properties.IsMonitoringEnabled);
            }

            if (isFullUpload)
            {
                using (var uow = new TimexUnitOfWork())
                {
                    // A full upload ends by setting the device clock from the database server's
                    // UTC time.
                    galvoLor.SetTime(TimeZoneInfo.ConvertTimeFromUtc(uow.GetServerUTC(), timeZoneInfo));
                }
            }
        }
        
        private void ValidateDuplicateNumbers(IElementContainer device)
        {
            // Numbers must be unique per Melradex element type across the device and its children.
            // Readers and elements marked for deletion are excluded. Elements with no "Number" key
            // are ignored, and settings that are not valid JSON make JObject.Parse throw.
            var duplicateNumbersServiceGroups = device.SelfWithChildren()
                .Where(item => item.SynchronizationStatus != ESynchronizationStatus.MarkedForDeletion && item.Type != EType.ReaderMelradex)
                .Where(item => item.Settings != null)
                .GroupBy(item => new { MelradexType = item.Type.TranslateToMelradexType(), Number = JObject.Parse(item.Settings)?["Number"] })
                .Where(item => item.Key.Number != null && item.Count() > 1)
                .ToList();
            if (duplicateNumbersServiceGroups.Any())
            {
                // The message lists each clashing group's element names on its own line.
                throw new ArgumentException($"{ResManager.DuplicatedNumbersDetected}{string.Concat(duplicateNumbersServiceGroups.Select(item => $"{Environment.NewLine}{string.Join(", ", item.Select(element => element.Name))}"))}");
            }
        }

        private void SetRealtimeSettings()
        {
            galvoLor.RealtimeConnectionProperties.ControllerNumber = properties.ControllerNumber;
            // An unparsable server IP leaves the previous ServerIp in place.
            if (IPAddress.TryParse(properties.ServerIp, out var serverIp))
            {
                galvoLor.RealtimeConnectionProperties.ServerIp = serverIp;
            }

            galvoLor.RealtimeConnectionProperties.ServerPort = properties.ServerPort;
            galvoLor.SetPushControl(properties.IsMonitoringEnabled);
        }

        public void SubscribeRealtimeIfNeed(string elementContainerId)
        {
            // Only monitored devices are subscribed; disabled monitoring returns without touching
            // realtime settings.
            if (!properties.IsMonitoringEnabled)
            {
                return;
            }

            SetRealtimeSettings();
            RealtimeServiceSingleton.Instance.Subscribe(elementContainerId, galvoLor.RealtimeConnectionProperties, GetStatusPushLivetime());
        }

        private TimeSpan GetStatusPushLivetime()
        {
            // Twice the push-status interval, which is six raw intervals. Example: an interval of
            // 10 gives 60 seconds.
            return TimeSpan.FromSeconds(GetPushStatusInterval().TotalSeconds * 2);
        }
    }
}
