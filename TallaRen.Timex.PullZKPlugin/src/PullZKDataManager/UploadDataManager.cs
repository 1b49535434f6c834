using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using ZkTecoDevice = TallaRen.Timex.PullZKPlugin.Device.Device;
using Userauthorize = TallaRen.Timex.PullZKPlugin.Device.Device.Userauthorize;

namespace TallaRen.Timex.PullZKPlugin.PullZKDataManager
{
    /// <summary>
    /// What the panel should hold, from the Timex server: the employees (not deleted, not
    /// dismissed, with a PIN) and, as table rows, all time zones, the holidays of all calendars,
    /// the first-card rules of the doors and the door rights. The data model gives access levels
    /// no doors, so an employee with any access level may pass every door of the panel in the
    /// Always zone. Time zones are numbered as the uploader numbers them: Never 0, any other its
    /// place among all zones by Oid, plus 1.
    /// </summary>
    internal sealed class UploadDataManager
    {
        public UploadDataManager(SdkWrapper sdk, IElementContainer container, LogicalTimeZone vzAlways, LogicalTimeZone vzNever, ICanceler canceler)
        {
            var zoneIds = sdk.GetData((service, session) => service.GetPackLogicalTimeZones(session, 0, 0, null))
                .OrderBy(item => item.Oid).Select((item, index) => new { item, id = item.Oid == vzNever.Oid ? 0 : index + 1 }).ToList();
            this.TimeZones = zoneIds.Where(item => !item.item.IsDeleted).Select(item => DataUploader.CreateZKVremennieZonaExtracted(item.id, item.item).ToString()).ToList();
            canceler.ThrowIfCancellationRequested();

            var now = sdk.GetData((service, session) => service.GetServerTimeUTC(session));
            this.Employees = sdk.GetData((service, session) => service.GetPackEmployees(session, 0, 0, null))
                .Where(item => !item.IsDeleted && item.Pin > 0 && (item.DismissalDate == null || item.DismissalDate > now)).ToList();
            canceler.ThrowIfCancellationRequested();

            this.Holidays = sdk.GetData((service, session) => service.GetPackCalendars(session, 0, 0, null))
                .Where(item => !item.IsDeleted).SelectMany(item => item.Holidays ?? new CalendarHoliday[0])
                .Select(item => item.Date.Date).Distinct().OrderBy(item => item)
                .Select(item => $"Holiday={item:yyyyMMdd}\tHolidayType=1\tLoop=0").ToList();

            var doors = container.SelfWithChildren().Where(item => item.Type == EType.AccessPoint)
                .Select(item => JsonConvert.DeserializeObject<AccessPointProperties>(item.Settings ?? "{}")).ToList();
            var alwaysId = zoneIds.Single(item => item.item.Oid == vzAlways.Oid).id;
            var doorMask = doors.Aggregate(0, (mask, door) => mask | (1 << (door.Number - 1)));
            this.UsersAuthorize = new HashSet<Userauthorize>(this.Employees.Where(item => doorMask != 0 && item.AccessLevels != null && item.AccessLevels.Any())
                .Select(item => new Userauthorize { Pin = item.Pin, AuthorizeTimezoneId = alwaysId, AuthorizeDoorId = doorMask }));

            this.FirstOpenInfo = doors.Where(door => door.FirstCardOpenDoor == true && door.UnblockByFirstCardTimeZone != null)
                .SelectMany(door => this.Employees.Where(item => item.DeviceUserRole == EDeviceUserRole.Admin)
                    .Select(item => $"Pin={item.Pin}\tDoorID={door.Number}\tTimezoneID={zoneIds.Single(zone => zone.item.Oid == door.UnblockByFirstCardTimeZone).id}"))
                .ToList();
        }

        public List<string> TimeZones { get; }

        public List<string> Holidays { get; }

        public List<string> FirstOpenInfo { get; }

        public List<Employee> Employees { get; }

        public HashSet<Userauthorize> UsersAuthorize { get; }
    }
}
