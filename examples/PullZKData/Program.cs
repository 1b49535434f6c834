using System;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.XPO;

namespace PullZKData
{
    /// <summary>
    /// PullZKData data-file: gives the data store kept in the file what 007's panel jobs read from the
    /// Timex server, when it has none: the two default time zones (Always, Never) and two employees (PIN 1,
    /// card 100, with an access level; PIN 2, card 200, without), and lists the employees.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: PullZKData data-file");
                return 2;
            }

            InMemoryDataStore.Default.Open(args[0]);
            using (var uow = new UnitOfWork())
            {
                if (!new XPCollection<LogicalTimeZoneXPO>(uow).Any())
                {
                    new LogicalTimeZoneXPO(uow) { Name = "Always", TimeZoneType = EDefaultTimeZoneType.Always };
                    new LogicalTimeZoneXPO(uow) { Name = "Never", TimeZoneType = EDefaultTimeZoneType.Never };
                }

                if (!new XPCollection<EmployerXPO>(uow).Any())
                {
                    new EmployerXPO(uow) { Pin = 1, CardNumber = 100, LastName = "Employee1" }.AccessLevels.Add(new UrovenDostupaXPO(uow));
                    new EmployerXPO(uow) { Pin = 2, CardNumber = 200, LastName = "Employee2" };
                }

                uow.CommitChanges();
                new XPCollection<EmployerXPO>(uow).ToList().ForEach(item => Console.WriteLine($"employee {item.Pin} {item.LastName}: card {item.CardNumber}, access levels {item.AccessLevels.Count}"));
            }

            return 0;
        }
    }
}
