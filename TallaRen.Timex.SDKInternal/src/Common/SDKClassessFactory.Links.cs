/*
 * Maps XPO records to SDK transfer objects. CreateLink sets only the encoded key and the deletion
 * flag, and most factories stop there, giving a reference to a record. Access levels, logical time
 * zones, calendars and registration points also add their own data. ISDKServiceImpl passes these
 * methods as the create delegates of its pack and by-key calls.
 */
using System.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii;
using TimeZone = TallaRen.Timex.SDKService.SDKClasses.TimeZone;

namespace TallaRen.Timex.SDKInternal.Common
{
    /// <summary>
    /// The SDK objects of the linked records (their key and deletion mark; the SDK service hands out the rest
    /// of them by their own calls), and of the objects the SDK service's calls return.
    /// </summary>
    public partial class SDKClassessFactory
    {
        public static SourceType CreateSourceType(SourceTypeXPO xpoItem) => CreateLink<SourceType>(xpoItem);

        public static Device CreateDevice(Device1XPO xpoItem) => CreateLink<Device>(xpoItem);

        public static AccessLevel CreateAccessLevel(UrovenDostupaXPO xpoItem)
        {
            var model = CreateLink<AccessLevel>(xpoItem);
            // Each sub access level is built inline, not through CreateLink. It carries its own
            // encoded key and deletion flag, an external system reduced to its encoded key and ID,
            // the identification mode, and a full logical time zone. A null system or time zone
            // stays null.
            model.SubAccessLevels = xpoItem.SubAccessLevels.Select(item => new SubAccessLevel
            {
                Oid = SharedStatic.Encode(item.Oid),
                IsDeleted = item.IsDeleted,
                SystemObject = item.ExternalSystem == null ? null : new TimexSystem { Oid = SharedStatic.Encode(item.ExternalSystem.Oid), ID = item.ExternalSystem.ID },
                IdentificationMode = item.IdentificationMode,
                TimeZone = item.TimeZone == null ? null : CreateLogicalTimeZone(item.TimeZone)
            }).ToArray();
            return model;
        }

        public static Company CreateCompany(CompanyXPO xpoItem) => CreateLink<Company>(xpoItem);

        public static Post CreatePost(PostXPO xpoItem) => CreateLink<Post>(xpoItem);

        public static TimexImage CreateTimexImage(ImageXPO xpoItem) => CreateLink<TimexImage>(xpoItem);

        public static ScheduleWithStartDate CreateScheduleWithStartDate(GrafikSDatoyNachalaXPO xpoItem) => CreateLink<ScheduleWithStartDate>(xpoItem);

        public static WorkingArea CreateWorkingArea(RabochayaOblastXPO xpoItem) => CreateLink<WorkingArea>(xpoItem);

        public static Department CreateDepartment(DepartmentXPO xpoItem) => CreateLink<Department>(xpoItem);

        public static Vehicle CreateVehicle(VehicleXPO xpoItem) => CreateLink<Vehicle>(xpoItem);

        public static AdjustmentType CreateAdjustmentType(TipKorrektirovkiXPO xpoItem) => CreateLink<AdjustmentType>(xpoItem);

        public static Source CreateSource(SourceXPO xpoItem) => CreateLink<Source>(xpoItem);

        public static TimeZone CreateTimeZone(TimeZoneXPO xpoItem) => CreateLink<TimeZone>(xpoItem);

        public static LogicalTimeZone CreateLogicalTimeZone(LogicalTimeZoneXPO xpoItem)
        {
            var model = CreateLink<LogicalTimeZone>(xpoItem);
            model.Name = xpoItem.Name;
            model.TimeZoneType = xpoItem.TimeZoneType;
            // Each interval becomes one day entry with its day type, start and end, in the order
            // the Intervals collection gives them.
            model.Days = xpoItem.Intervals.Select(item => new LogicalTimeZoneDay { DayType = item.DayType, Start = item.Start, End = item.End }).ToArray();
            return model;
        }

        public static Calendar CreateCalendar(CalendarXPO xpoItem)
        {
            var model = CreateLink<Calendar>(xpoItem);
            // Loads every holiday object in the record's own session and keeps, in memory, those
            // whose Calendar is this record. Only each holiday's Date is passed on.
            model.Holidays = new XPCollection<PrazdnikXPO>(xpoItem.Session).Where(item => item.Calendar == xpoItem)
                .Select(item => new CalendarHoliday { Date = item.Date }).ToArray();
            return model;
        }

        public static RegistrationPoint CreateRegistrationPoint(TochkaRegistraciiXPO xpoItem)
        {
            var model = CreateLink<RegistrationPoint>(xpoItem);
            model.Name = xpoItem.Name;
            model.ExternalSystemID = xpoItem.ExternalSystemID;
            return model;
        }

        private static T CreateLink<T>(XPObject xpoItem)
            where T : SdkObject, new()
        {
            // Oids are encoded with SharedStatic.Encode, which SdkCallbackProvider and
            // SdkRepository also apply to notified ids, so keys that come from both paths can be
            // compared.
            return new T { Oid = SharedStatic.Encode(xpoItem.Oid), IsDeleted = xpoItem.IsDeleted };
        }
    }
}
