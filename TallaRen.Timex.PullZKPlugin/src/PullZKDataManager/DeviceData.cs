/*
 * Turns the panel's tables into typed objects and text rows and back, all through one
 * ZkTecoDevice. Reads parse each row's fields with lenient helpers that fall back to 0 or
 * DateTime.MinValue. Writes hand tab-separated Field=value rows to SetRows. Deletes cut each row
 * down to its key fields with Keys before DeleteRows. Users and door rights travel as objects, the
 * other tables as row strings, and dates use the yyyyMMdd form in both directions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using ZkTecoDevice = TallaRen.Timex.PullZKPlugin.Device.Device;
using User = TallaRen.Timex.PullZKPlugin.Device.Device.User;
using Userauthorize = TallaRen.Timex.PullZKPlugin.Device.Device.Userauthorize;

namespace TallaRen.Timex.PullZKPlugin.PullZKDataManager
{
    /// <summary>
    /// The panel's tables as the uploader sees them: users, their door rights, time zones,
    /// holidays, first-card rules and vein templates. Rows are given and taken as text
    /// ("Field=value" split by tabs); deleting a row needs only its key fields.
    /// </summary>
    internal sealed class DeviceData
    {
        /// <summary>
        /// Used both when writing StartTime and EndTime and when parsing them back, so the two
        /// directions share one format.
        /// </summary>
        private const string DateFormat = "yyyyMMdd";

        private readonly ICanceler canceler;

        public DeviceData(ZkTecoDevice device, ICanceler canceler)
        {
            this.Device = device;
            this.canceler = canceler;
        }

        public ZkTecoDevice Device { get; }

        /// <summary>
        /// The panel's users; the name only where the terminal shows names, the privilege only
        /// where users may manage the terminal.
        /// </summary>
        public IEnumerable<User> GetAllUsers(bool vivodImeni, bool accessToTerminal)
        {
            // A missing CardNo becomes 0 and a missing Password becomes -1, the value AddUsers
            // turns back into an empty Password field. Name and SuperAuthorize are read only under
            // their flags, just as AddUsers writes them only under the same flags; otherwise the
            // name is empty and the privilege 0.
            return this.Device.GetRows("user").Select(row => new User
            {
                Pin = ToInt(row["Pin"]),
                CardNo = string.IsNullOrEmpty(row["CardNo"]) ? 0 : ulong.Parse(row["CardNo"], CultureInfo.InvariantCulture),
                Password = string.IsNullOrEmpty(row["Password"]) ? -1 : ToInt(row["Password"]),
                Start = ToDate(row["StartTime"]),
                End = ToDate(row["EndTime"]),
                ShortFio = vivodImeni ? row["Name"] : string.Empty,
                Privilege = accessToTerminal ? ToInt(row["SuperAuthorize"]) : 0
            }).ToList();
        }

        public void AddUsers(List<User> users, bool vivodImeni, bool accessToTerminal)
        {
            // Builds one row per user; for example Pin 5, CardNo 123 and Password -1 give Pin=5,
            // CardNo=123 and an empty Password= field, then StartTime and EndTime, and Name and
            // SuperAuthorize only when their flags are set.
            this.Device.SetRows("user", users.Select(user =>
                $"Pin={user.Pin}\tCardNo={user.CardNo}\tPassword={(user.Password < 0 ? string.Empty : user.Password.ToString())}" +
                $"\tStartTime={user.Start.ToString(DateFormat)}\tEndTime={user.End.ToString(DateFormat)}" +
                (vivodImeni ? $"\tName={user.ShortFio}" : string.Empty) + (accessToTerminal ? $"\tSuperAuthorize={user.Privilege}" : string.Empty)));
        }

        public void DeleteUsers(List<User> users)
        {
            this.Device.DeleteRows("user", users.Select(user => $"Pin={user.Pin}"));
        }

        public IEnumerable<Userauthorize> GetAllUsersauthorize()
        {
            return this.Device.GetRows("userauthorize").Select(row => new Userauthorize
            {
                Pin = ToInt(row["Pin"]),
                AuthorizeTimezoneId = ToInt(row["AuthorizeTimezoneId"]),
                AuthorizeDoorId = ToInt(row["AuthorizeDoorId"])
            }).ToList();
        }

        public void AddUsersauthorize(List<Userauthorize> rights) => this.Device.SetRows("userauthorize", rights.Select(item => item.ToString()));

        public void DeleteUsersauthorize(List<Userauthorize> rights) => this.Device.DeleteRows("userauthorize", rights.Select(item => item.ToString()));

        /// <summary>
        /// The panel's time zones, each as the row text that UploadDataManager gives for it.
        /// </summary>
        public IEnumerable<string> GetAllTimeZones()
        {
            return this.Device.GetRows("timezone").Select(row => ToTimeZone(row).ToString()).ToList();
        }

        public void AddTimeZones(IEnumerable<string> timeZones) => this.Device.SetRows("timezone", timeZones);

        public void DeleteTimeZones(IEnumerable<string> timeZones) => this.Device.DeleteRows("timezone", Keys(timeZones, "TimezoneId"));

        public void AddHolidays(List<string> holidays) => this.Device.SetRows("holiday", holidays);

        public void DeleteHolidays(List<string> holidays) => this.Device.DeleteRows("holiday", Keys(holidays, "Holiday"));

        public void DeleteAllHolidays() => this.Device.DeleteAllHolidays();

        public void AddFirstCardOpenDoors(List<string> rules) => this.Device.SetRows("firstcard", rules);

        public void DeleteFirstCardOpenDoors(List<string> rules) => this.Device.DeleteRows("firstcard", Keys(rules, "Pin", "DoorID"));

        public void DeleteAllFirstCards() => this.Device.DeleteAllFirstCards();

        public void AddVeinsTemplates(IEnumerable<string> templates) => this.Device.SetRows("fvtemplate", templates);

        public void DeleteVeinsTemplates(IEnumerable<string> templates) => this.Device.DeleteRows("fvtemplate", Keys(templates, "Pin", "FingerID"));

        public void DeleteAllFVTemplates() => this.Device.DeleteAllFVTemplates();

        /// <summary>
        /// The key fields of each row, as a condition for deleting it.
        /// </summary>
        private static IEnumerable<string> Keys(IEnumerable<string> rows, params string[] keys)
        {
            // Keeps, in the row's own order, only the fields whose name is among keys; with keys
            // Pin and DoorID, Pin=3\tDoorID=2\tTimezoneID=1 gives Pin=3\tDoorID=2. A row with no
            // key field yields an empty condition.
            return rows.Select(row => row.Split('\t').Where(field => keys.Contains(field.Split('=')[0])))
                .Select(fields => string.Join("\t", fields)).ToList();
        }

        private static ZkTecoDevice.TimeZone ToTimeZone(Dictionary<string, string> row)
        {
            var timeZone = new ZkTecoDevice.TimeZone { ID = ToInt(row["TimezoneId"]) };
            // Only fields ending in Time1 are read, one interval per day; the text before Time1
            // picks the slot, Sun 0 through Sat 6 and Hol1 7.
            row.Where(item => item.Key.EndsWith("Time1")).ForEach(item =>
            {
                var index = new[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Hol1" }.ToList().IndexOf(item.Key.Substring(0, item.Key.Length - 5));
                var value = ToInt(item.Value);
                // Each value packs the start in the high 16 bits and the end in the low 16, each
                // as hours*100+minutes; (900<<16)|1800 gives a start of 9:00 and an end of 18:00.
                timeZone.Starts[index] = new TimeSpan((value >> 16) / 100, (value >> 16) % 100, 0);
                timeZone.Ends[index] = new TimeSpan((value & 0xFFFF) / 100, (value & 0xFFFF) % 100, 0);
            });
            return timeZone;
        }

        private static int ToInt(string value)
        {
            int result;
            // Empty or non-numeric text gives 0, so a blank field reads as 0 instead of throwing.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        private static DateTime ToDate(string value)
        {
            DateTime result;
            // Any text not exactly in yyyyMMdd, including an empty field, gives DateTime.MinValue.
            return DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
        }
    }
}
