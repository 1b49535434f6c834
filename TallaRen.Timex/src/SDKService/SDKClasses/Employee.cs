/*
 * Holds one employee's record as settable properties with no logic of its own; the only import
 * serves the nullable dates. Value-type fields left unset keep their defaults, and reference
 * fields stay null.
 */
using System;

namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An employee as the SDK service hands it out; links to other objects are their SDK objects.
    /// </summary>
    public class Employee : SdkObject
    {
        /// <summary>
        /// Null until set, like every array here; each level's SubAccessLevels say what it allows
        /// at each reader.
        /// </summary>
        public AccessLevel[] AccessLevels { get; set; }
        public string Address { get; set; }
        public string BirthdayPlace { get; set; }
        /// <summary>
        /// Not nullable, unlike the card's validity dates, so it reads 0 when never set.
        /// </summary>
        public ulong CardNumber { get; set; }
        public DateTime? CardValidEndDate { get; set; }
        public DateTime? CardValidStartDate { get; set; }
        public Company Company { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomField4 { get; set; }
        public string CustomField5 { get; set; }
        public string CustomField6 { get; set; }
        public DateTime? Birthday { get; set; }
        public Post Post { get; set; }
        public string Email { get; set; }
        public TimexImage Photo { get; set; }
        public string ExternalSystemID { get; set; }
        /// <summary>
        /// Defaults to None (0) when not set.
        /// </summary>
        public EGender Gender { get; set; }
        public ScheduleWithStartDate[] SchedulesWithStartDate { get; set; }
        public string IntegrationID { get; set; }
        public bool IsGuard { get; set; }
        public string LastName { get; set; }
        public string MidName { get; set; }
        public string MobilePhone { get; set; }
        public string Name { get; set; }
        public string Nationality { get; set; }
        public WorkingArea AccessArea { get; set; }
        public Department Department { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// An int, the same type as the employee pin that IImportVeins.ImportVeins takes.
        /// </summary>
        public int Pin { get; set; }
        public DateTime? EmploymentDate { get; set; }
        /// <summary>
        /// Defaults to User (0), the lowest role, when not set.
        /// </summary>
        public EDeviceUserRole DeviceUserRole { get; set; }
        public string TableNumber { get; set; }
        public DateTime? DismissalDate { get; set; }
        public Vehicle Vehicle { get; set; }
        public string WorkPhone { get; set; }
    }
}
