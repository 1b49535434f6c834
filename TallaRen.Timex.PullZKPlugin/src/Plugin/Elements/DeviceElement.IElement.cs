/*
 * Represents a whole access panel to the host, forwarding event collection, configuration upload,
 * firmware, restart and vein import requests to one lazily created device. Nearly every device
 * call runs through ExecuteCommand, which checks the connection first and sets Status to Ok on
 * success. It also turns two device error codes into a connection failure with Status set to
 * Error. The collection methods return no events; they hand the fetched records to EventsParser
 * together with the element container. Plugin service settings round-trip as JSON through the
 * constructor and GetServiceSettings, and Reconfigure resets them before a full upload.
 */
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Common.Others.Forms;
using TallaRen.Timex.PullZKPlugin.CommonClasses;
using TallaRen.Timex.PullZKPlugin.Sdk;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Events;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    internal sealed class DeviceElement : IElement, IImportVeins, IRestart, IUpdateFirmware, IStatusWithChildren, IRealtime, ICollectEvents, IClearAlarms, IReconfigure
    {
        private readonly Lazy<PullZKPlugin.Device.Device> device;
        private readonly IDeviceInfo deviceInfo;
        /// <summary>
        /// Passed unchanged to each DataUploader that RunConfigurationCommand builds.
        /// </summary>
        private readonly SdkRepository<SDKService.SDKClasses.LogicalTimeZone> repositoryTimeZones;

        /// <summary>
        /// Device timestamp of the newest record passed on by GetRealtimeEvents. The panel logs whole
        /// seconds, so the records of that second are passed on again; EventsParser skips those stored.
        /// </summary>
        private int lastEvTime = 0;

        private readonly PullZKPlugin.Plugin.Properties.AccessControlPanelProperties properties = new PullZKPlugin.Plugin.Properties.AccessControlPanelProperties();
        /// <summary>
        /// Replaced by Reconfigure. The current object is the one given to DataUploader on each
        /// upload and serialized by GetServiceSettings.
        /// </summary>
        private PullZKPlugin.PullZKDataManager.TransactionInfo pluginServiceSettings = new PullZKPlugin.PullZKDataManager.TransactionInfo();

        public DeviceElement(Lazy<PullZKPlugin.Device.Device> device, IDeviceInfo deviceInfo, SdkRepository<SDKService.SDKClasses.LogicalTimeZone> repositoryTimeZones, string id, string name, string serviceSettings)
        {
            this.device = device;
            this.deviceInfo = deviceInfo;
            this.repositoryTimeZones = repositoryTimeZones;
            this.Id = id;
            this.Name = name;

            // Null or empty settings leave the freshly created TransactionInfo in place.
            if (string.IsNullOrEmpty(serviceSettings))
            {
                return;
            }

            try
            {
                // Uses the same TypeNameHandling.Auto as GetServiceSettings, so type names written
                // there are honored when derived types are read back.
                JsonConvert.PopulateObject(serviceSettings, this.pluginServiceSettings, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
            }
            catch (Exception e)
            {
                // A bad settings string is logged rather than thrown, so the element is still
                // created.
                e.Log();
            }
        }

        public void ClearAlarms(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.ExecuteCommand(() =>
                                {
                                    this.device.Value.ClearAlarms();
                                });
        }

        #region ICollectEvents

        /// <summary>
        /// Because this is an iterator whose only yield is yield break, the body runs when the
        /// caller first enumerates the result, not at the call, and the sequence is always empty.
        /// </summary>
        public IEnumerable<Event> GetEvents(IElementContainer elementContainer, DateTime timeLoadTo, TimeZoneInfo pluginTimeZone, ILifetimeInfo lifetimeInfo)
        {
            this.ExecuteCommand(() =>
                                {
                                    this.device.Value.Canceler = lifetimeInfo.Canceler;
                                    LifetimeProgress progress = new LifetimeProgress(lifetimeInfo);
                                    progress.IncrementCurrentProgress(1);
                                    // With zero records the method returns before fetching,
                                    // parsing or deleting anything.
                                    int recordsCount = this.device.Value.RecordsCount;
                                    if (recordsCount == 0)
                                    {
                                        return;
                                    }

                                    // Progress is split so that fetching counts for the first
                                    // recordsCount steps. For example, 50 records set the total to
                                    // 100, and after the fetch the current value has advanced by 1
                                    // and then by 50.
                                    progress.TotalProgress = recordsCount * 2;
                                    List<PullZKPlugin.Device.Device.Record> records = this.device.Value.GetRecords();
                                    progress.IncrementCurrentProgress(recordsCount);

                                    new PullZKPlugin.PullZKDataManager.EventsParser().ParseEvents(elementContainer, this.device.Value, records, progress);
                                    // Deletion comes after parsing, so if ParseEvents throws, the
                                    // records are not deleted and stay on the device.
                                    this.device.Value.DeleteRecords(records);
                                });
            yield break;
        }

        #region IElement
        public string Id { get; }

        public string Name { get; }

        public EType Type
        {
            get
            {
                return EType.Panel;
            }
        }

        public EStatus Status { get; set; }

        public void SetSettings(string settings)
        {
            JsonConvert.PopulateObject(settings, this.properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.properties);
        }

        public string GetServiceSettings()
        {
            return JsonConvert.SerializeObject(this.pluginServiceSettings, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
        }
        #endregion

        #endregion

        #region IImportVeins
        /// <summary>
        /// The template is captured from inside the lambda. A failure in ExecuteCommand propagates
        /// instead of returning null.
        /// </summary>
        public string ImportVeins(IElementContainer elementContainer, int employeePin, int fingerId, ILifetimeInfo lifetimeInfo)
        {
            string veins = null;
            this.ExecuteCommand(() =>
            {
                veins = this.device.Value.GetVeinTemplate(employeePin, fingerId);
            });

            return veins;
        }
        #endregion

        #region IRealtime
        public IEnumerable<Event> GetRealtimeEvents(IElementContainer elementContainer, TimeZoneInfo pluginTimeZone, ICanceler canceler)
        {
            // With monitoring off, the device is not contacted at all.
            if (!this.properties.IsMonitoringEnabled)
            {
                return Enumerable.Empty<Event>();
            }

            // Taken once before the device call, so every record is compared with the same cutoff
            // of five minutes before now.
            DateTime importEventsFrom = DateTime.UtcNow.AddMinutes(-5);
            this.ExecuteCommand(() =>
            {
                this.device.Value.Canceler = canceler;

                // A record must be newer than the cutoff and at or after lastEvTime. Because the
                // comparison is >=, the newest second of the previous poll is passed again.
                List<PullZKPlugin.Device.Device.Record> records = this.device.Value.GetRecords().Where(record => PullZKPlugin.Device.Device.ConvertTime(record.Time_second) > importEventsFrom && record.Time_second >= this.lastEvTime).ToList();

                if (records.IsEmpty())
                {
                    return;
                }

                // Example: records at seconds 100, 101 and 101 set lastEvTime to 101, so the next
                // poll keeps only records from second 101 onward.
                this.lastEvTime = records.Max(item => item.Time_second);

                new PullZKPlugin.PullZKDataManager.EventsParser().ParseRealtimeEvents(elementContainer, this.device.Value, records, canceler);
            });

            // Events reach the host through ParseRealtimeEvents, so the returned sequence is empty
            // here as well.
            return Enumerable.Empty<Event>();
        }
        #endregion

        #region IReconfigure

        public void Reconfigure(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            // The stored transaction info is dropped before the upload, which is forced to be
            // full, so the uploader starts from empty service settings.
            this.pluginServiceSettings = new PullZKPlugin.PullZKDataManager.TransactionInfo();
            this.RunConfigurationCommand(elementContainer, lifetimeInfo, true);
        }
        #endregion

        #region IRestart
        public void Restart(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.ExecuteCommand(() =>
                                {
                                    // The reconnect follows the reboot inside the same
                                    // ExecuteCommand, so Status becomes Ok only once the device is
                                    // reachable again.
                                    this.device.Value.Reboot();
                                    this.device.Value.ReconnectWithAttempts();
                                });
        }
        #endregion

        #region IUpdateStatusWithChildren
        public void UpdateStatus(IElementContainer elementContainer, ICanceler canceler)
        {
            // Copies this panel's own Status to itself and to every child, so the children show
            // whatever the last ExecuteCommand left.
            elementContainer.SelfWithChildren().ForEach(item => item.Element.Status = this.Status);
        }
        #endregion

        #region IUpdateFirmware
        public string GetFirmwareId()
        {
            // This is the same model string that CheckFirmware compares against.
            return "ST-VR041EM";
        }

        public void UpdateFirmware(IElementContainer elementContainer, DeviceFirmwareInfo firmware, ILifetimeInfo lifetimeInfo)
        {
            this.ExecuteCommand(() =>
            {
                this.device.Value.UpdateFirmware(firmware.FirmwareData);
                this.device.Value.Reboot();
                this.device.Value.ReconnectWithAttempts();

                // The version arrives through a callback that stores it in properties.Firmware.
                // The check below reads that field after the command finishes.
                this.device.Value.GetFirmwareVersion(value => this.properties.Firmware = value);
            });

            // If the reported version differs from the one uploaded, an exception naming both
            // versions is thrown, even though ExecuteCommand has already set Status to Ok.
            if (this.properties.Firmware != firmware.Version)
            {
                throw new Exception(string.Format("Ошибка обновления прошивки. " +
                                                  "Версия загружаемой прошивки {0}. Версия прошивки на устройстве {1}.",
                                                  firmware.Version, this.properties.Firmware));
            }
        }


        public bool CheckFirmware(IElementContainer elementContainer, DeviceFirmwareInfo firmware)
        {
            // An exact, case-sensitive comparison of the model name.
            return firmware.DeviceModel == "ST-VR041EM";
        }

        public List<DeviceFirmwareInfo> GetDefaultFirmwares(IElementContainer elementContainer)
        {
            // Reads firmware descriptions from the archive embedded as a resource and loads each
            // item's data from its file name. ToList builds the whole list before it is returned.
            return FirmwaresUpdateManager.GetFirmwaresInfoFromArchive(PullZKPlugin.Properties.Resources.FirmwaresPackage)
                .Do(item => item.FirmwareData = FirmwaresUpdateManager.LoadFirmwareFromFile(item.FileName)).Cast<DeviceFirmwareInfo>()
                .ToList();
        }
        #endregion

        #region IUploadConfiguration

        public void SynchronizeConfiguration(IElementContainer container, ILifetimeInfo lifetimeInfo)
        {
            this.RunConfigurationCommand(container, lifetimeInfo);
        }

        /// <summary>
        /// A full upload is chosen when the caller asks for it or when the container is not yet
        /// configured. For example, SynchronizeConfiguration on an unconfigured container still
        /// uploads everything.
        /// </summary>
        private void RunConfigurationCommand(IElementContainer container, ILifetimeInfo lifetimeInfo, bool fullUpload = false)
        {
            this.ExecuteCommand(() =>
            {
                // The uploader instance is not kept, so all of its work happens while it is being
                // constructed.
                new PullZKPlugin.PullZKDataManager.DataUploader(this.device.Value, container, this.deviceInfo, this.pluginServiceSettings, this.repositoryTimeZones, lifetimeInfo, fullUpload || container.SynchronizationStatus == ESynchronizationStatus.NotConfigured);
            });
        }

        #endregion

        #region HelperMethods

        /// <summary>
        /// CheckConnect is inside the try, so a connection failure there gets the same error-code
        /// handling as a failure in the command.
        /// </summary>
        private void ExecuteCommand(Action command)
        {
            try
            {
                this.device.Value.CheckConnect();
                command();

                this.Status = EStatus.Ok;
            }
            catch (DeviceException e) when (e.ErrCode == -1L || e.ErrCode == -2L)
            {
                // Only error codes -1 and -2 become ConnectionException, and the original
                // DeviceException is not attached. Any other error code falls through to the
                // general handler below.
                this.Status = EStatus.Error;
                throw new ConnectionException();
            }
            catch (Exception e)
            {
                // Logging is skipped while Status is already Error, and this handler leaves Status
                // unchanged. The bare throw rethrows with the original stack trace.
                if (this.Status != EStatus.Error)
                {
                    e.Log();
                }

                throw;
            }
        }
        #endregion
    }
}
