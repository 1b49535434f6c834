// Stand-in for the front of a terminal that the MACI library talks to: plugs a simulated terminal in at an
// address, lets a user identify at it and shows what it keeps. The terminals are kept in the folder that
// the environment variable MACI_TERMINALS names, where the stand-in MACI classes of other programs find them.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Ralsalio.ValsaRen.Maci;

namespace MaciTerminal
{
    public static class Program
    {
        private const string Usage =
@"MaciTerminal <ip> <port> <command>   (terminals are kept in the folder MACI_TERMINALS names)

  plug [key=label ...]                 plug a terminal in, with the labels of its T&A keys
  user <id> <name> <first-name> [card] [finger ...]
                                       enroll a user at the terminal, with the finger templates in
                                       the files
  present <user-id> [key] [finger]     a user identifies, chooses a T&A key (0 by default) and lays
                                       the finger whose template is in the file, when given
  show                                 print the users, time zones, settings and log
  unplug                               unplug the terminal and forget what it kept";

        public static int Main(string[] args)
        {
            if (args.Length < 3 || Environment.GetEnvironmentVariable("MACI_TERMINALS") == null)
            {
                Console.WriteLine(Usage);
                return 2;
            }
            var ip = args[0];
            var port = int.Parse(args[1]);
            if (args[2] == "unplug")
            {
                SimulatedTerminal.Unplug(ip, port);
                return 0;
            }
            var terminal = args[2] == "plug" ? SimulatedTerminal.PlugIn(ip, port) : SimulatedTerminal.Find(ip, port);
            if (terminal == null)
            {
                Console.WriteLine($"No terminal is plugged in at {ip}:{port}.");
                return 1;
            }
            switch (args[2])
            {
                case "plug":
                    foreach (var label in args.Skip(3).Select(arg => arg.Split(new[] { '=' }, 2)))
                        terminal.Parameters[SimulatedTerminal.KeyLabelPrefix + label[0]] = label[1];
                    terminal.Save();
                    return 0;
                case "user":
                    var user = new Record();
                    user.SetRecordId(args[3]);
                    user.SetUserDataField("name", Encoding.UTF8.GetBytes(args[4]));
                    user.SetUserDataField("first_name", Encoding.UTF8.GetBytes(args[5]));
                    user.SetUserDataField("card_sn", Encoding.UTF8.GetBytes(args.Length > 6 ? args[6] : string.Empty));
                    foreach (var file in args.Skip(7))
                    {
                        var finger = new BioData();
                        finger.SetBioData(File.ReadAllBytes(file), BioDataType.FINGERPRINT, BioDataFormat.BIO_DATA_FORMAT_MO);
                        user.AddBioData(finger);
                    }
                    terminal.Users[args[3]] = user;
                    terminal.Save();
                    return 0;
                case "present":
                    terminal.Present(args[3], args.Length > 4 ? uint.Parse(args[4]) : 0, args.Length > 5 ? File.ReadAllBytes(args[5]) : null);
                    Console.WriteLine(terminal.Log.Last().GetAction());
                    return 0;
                case "show":
                    Show(terminal);
                    return 0;
            }
            Console.WriteLine(Usage);
            return 2;
        }

        private static void Show(SimulatedTerminal terminal)
        {
            Console.WriteLine($"Clock: {terminal.Now:yyyy-MM-dd HH:mm:ss}");
            foreach (var user in terminal.Users.Values)
                Console.WriteLine($"User {user.GetRecordId()}: {Text(user, "name")} {Text(user, "first_name")}, pin {Text(user, "pin")}, card {Text(user, "card_sn")}, " +
                                  $"expires {Text(user, "expiry_date")}, {user.GetBioDataListSize()} finger(s)");
            foreach (var schedule in terminal.Schedules.Values)
                Console.WriteLine($"Time zone {schedule.GetScheduleIndex()} {schedule.GetScheduleName()}: " + string.Join(", ",
                    Enum.GetValues(typeof(ScheduleDay)).Cast<ScheduleDay>().SelectMany(day => schedule.GetDaySchedule(day)
                        .Select(range => $"{day.ToString().Substring(9)} {range.GetStartTime()}-{range.GetEndTime()}"))));
            foreach (var parameter in terminal.Parameters)
                Console.WriteLine($"Setting {parameter.Key} = {parameter.Value}");
            foreach (var entry in terminal.Log)
                Console.WriteLine($"Log {entry.GetDate()} user {entry.GetUserId()} key {entry.GetPressedKey()}: {entry.GetAction()}");
        }

        private static string Text(Record user, string field)
        {
            var value = user.GetUserDataField(field);
            return value == null ? null : Encoding.UTF8.GetString(value);
        }
    }
}
