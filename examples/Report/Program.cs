using System;
using System.Globalization;
using Newtonsoft.Json;
using TallaRen.Timex.ReportForRALSATRA;
using TallaRen.Timex.ReportForRALSATRA.CreateReportOperation;

namespace Report
{
    /// <summary>
    /// Example: Report.exe export-settings-json report-settings-json date [extension] - reads the RALSATRA export
    /// settings and the CreateReport settings from JSON, prints the export file path for the date and extension
    /// and both settings back as JSON, defaults filled in.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: Report export-settings-json report-settings-json yyyy-MM-dd [extension]");
                return 2;
            }

            var export = JsonConvert.DeserializeObject<Settings>(args[0]);
            var report = JsonConvert.DeserializeObject<ReportPluginSettings>(args[1]);
            var date = DateTime.ParseExact(args[2], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            try
            {
                Console.WriteLine("Export file: " + (args.Length > 3 ? export.GetFilePath(date, args[3]) : export.GetFilePath(date)));
            }
            catch (ArgumentNullException)
            {
                Console.WriteLine("The export settings name no Folder.");
                return 1;
            }
            Console.WriteLine("Export settings: " + JsonConvert.SerializeObject(export));
            Console.WriteLine("Report settings: " + JsonConvert.SerializeObject(report));
            return 0;
        }
    }
}
