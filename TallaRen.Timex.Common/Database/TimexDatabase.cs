using System;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Shared.XPO.Source.Operator;

namespace TallaRen.Timex.Common.Database
{
    /// <summary>
    /// The steps that bring the product's database to what this version of the program needs.
    /// </summary>
    public static class TimexDatabase
    {
        /// <summary>
        /// The operator of the jobs the scheduler runs.
        /// </summary>
        public const string SchedulerName = "Scheduler";

        /// <summary>
        /// Brings the store's schema to the model's persistent classes. The XPO stand-in keeps no tables, so this
        /// reads the mapping of every class (its members and their associations), which fails for a class the
        /// store cannot keep.
        /// </summary>
        public static void UpdateSchema()
        {
            foreach (var type in typeof(EmployerXPO).Assembly.GetTypes().Where(type => typeof(XPBaseObject).IsAssignableFrom(type) && !type.IsAbstract))
            {
                XPClassInfo.GetInfo(type).Members.Where(member => member.IsAssociation).ToList().ForEach(member => member.GetAssociatedMember());
            }
        }

        /// <summary>
        /// When SQL Server created the database's user of that name (SQL Server only).
        /// </summary>
        public static DateTime GetUserCreationDate(TimexUnitOfWork uow, string userName)
        {
            var result = uow.ExecuteQuery("select create_date from sys.database_principals where name = @name", new[] { "name" }, new object[] { userName });
            return (DateTime) result.ResultSet[0].Rows[0].Values[0];
        }

        /// <summary>
        /// Gives the database its scheduler operator when it has none.
        /// </summary>
        public static void UpdateSchedulerOperator(TimexUnitOfWork uow)
        {
            if (uow.ControllerOperators.Collection.All(item => item.Name != SchedulerName))
            {
                uow.ControllerOperators.Collection.Add(new TimexOperator2XPO(uow) { Name = SchedulerName });
            }
        }

        /// <summary>
        /// Adds the device type of each model the program treats apart that the database lacks (obsolete models
        /// are not added).
        /// </summary>
        public static void CreateTypeSettings(TimexUnitOfWork uow)
        {
            var types = new XPCollection<DeviceTypeInfo1XPO>(uow).ToList();
            foreach (var name in Enum.GetValues(typeof(DeviceTypeInfo1XPO.eNames)).Cast<DeviceTypeInfo1XPO.eNames>()
                         .Except(CommonStatic.GetObsoleteEnumValues(typeof(DeviceTypeInfo1XPO.eNames)).Cast<DeviceTypeInfo1XPO.eNames>())
                         .Where(name => types.All(item => DeviceTypeInfo1XPO.GetEnumName(item.Name) != name)))
            {
                new DeviceTypeInfo1XPO(uow) { Name = name.ToString() };
            }
        }

        /// <summary>
        /// Keeps a record of each time zone of this machine, with its current rules.
        /// </summary>
        public static void UpdateTimeZones(TimexUnitOfWork uow)
        {
            var stored = new XPCollection<TimeZoneXPO>(uow).ToList();
            foreach (var timeZone in TimeZoneInfo.GetSystemTimeZones())
            {
                // The serialized form starts with the zone's id.
                var record = stored.FirstOrDefault(item => item.SerializedTimeZone?.Split(';')[0] == timeZone.Id) ?? new TimeZoneXPO(uow);
                if (record.SerializedTimeZone != timeZone.ToSerializedString())
                {
                    record.TimeZoneInfo = timeZone;
                }
            }
        }

        /// <summary>
        /// Adds the record of each operation state the database lacks.
        /// </summary>
        public static void CreateOperationStatuses(TimexUnitOfWork uow)
        {
            var stored = new XPCollection<OperationStatusXPO>(uow).Select(item => item.Status).ToList();
            foreach (var status in Enum.GetValues(typeof(OperationStatusXPO.EStatus)).Cast<OperationStatusXPO.EStatus>().Except(stored))
            {
                new OperationStatusXPO(uow) { Status = status };
            }
        }

        /// <summary>
        /// Adds the record of each kind of source the database lacks.
        /// </summary>
        public static void CreateSourceTypes(TimexUnitOfWork uow)
        {
            var stored = new XPCollection<SourceTypeXPO>(uow).Select(item => item.Type).ToList();
            foreach (var type in Enum.GetValues(typeof(SourceTypeXPO.eType)).Cast<SourceTypeXPO.eType>().Except(stored))
            {
                new SourceTypeXPO(uow) { Type = type };
            }
        }

        /// <summary>
        /// A new permission of the security module.
        /// </summary>
        public static RazreshenieXPO CreateRazreshenie(TimexUnitOfWork uow, string securityModule, bool isAdminRazreshenie)
        {
            var razreshenie = new RazreshenieXPO(uow) { SecModuleID = securityModule, IsAdminRazreshenie = isAdminRazreshenie };
            uow.ControllerRazresheniy.Collection.Add(razreshenie);
            return razreshenie;
        }

        /// <summary>
        /// Deletes the permission of the security module, if there is one.
        /// </summary>
        public static void RemoveRazreshenie(TimexUnitOfWork uow, string securityModule)
        {
            RazreshenieXPO.FindRazreshenie(uow, securityModule)?.Delete();
        }
    }
}
