/*
 * Checks how the export settings build the file path and how both settings classes go to JSON and
 * back. Deserializing "{}" shows the defaults each class fills in.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using TallaRen.Timex.ReportForRALSATRA.CreateReportOperation;
using Xunit;
using RalsatraSettings = TallaRen.Timex.ReportForRALSATRA.Settings;

namespace Timex.Tests.Report
{
    public class ReportSettingsTests
    {
        [Fact]
        public void TheExportFileIsNamedByDateBranchAndSkudNumberWithZipTakingOverTheExtension()
        {
            var settings = new RalsatraSettings { Folder = "export", SkudNumber = "12" };
            var date = new DateTime(2024, 3, 5, 23, 59, 0);

            // The branch code is not set here, so its default "0000" appears between the date and
            // the SKUD number "12"; the clock time 23:59 does not appear in the name.
            Assert.Equal(Path.Combine("export", "20240305_0000_12") + ".txt", settings.GetFilePath(date));
            Assert.Equal(Path.Combine("export", "20240305_0000_12") + ".csv", settings.GetFilePath(date, "csv"));
            settings.CreateZip = true;
            // With `CreateZip` set, ".zip" replaces even an explicitly given extension.
            Assert.Equal(Path.Combine("export", "20240305_0000_12") + ".zip", settings.GetFilePath(date, "csv"));
        }

        [Fact]
        public void BothPluginsSettingsGoToJsonAndBackWithTheirDefaults()
        {
            var report = new ReportPluginSettings { FileName = "Daily", PluginInfo = new ReportPluginInfo(), Operator = 7, Template = 3 };
            var reportCopy = JsonConvert.DeserializeObject<ReportPluginSettings>(JsonConvert.SerializeObject(report));
            Assert.Equal(("Daily", 7, 3), (reportCopy.FileName, reportCopy.Operator, reportCopy.Template));
            Assert.NotNull(reportCopy.PluginInfo);
            // An empty object falls back to the file name "Report".
            Assert.Equal("Report", JsonConvert.DeserializeObject<ReportPluginSettings>("{}").FileName);

            var export = new RalsatraSettings { BranchOfficeCode = "0042", SkudNumber = "7", Folder = "out", CreateZip = true, ZipPassword = "secret" };
            var exportCopy = JsonConvert.DeserializeObject<RalsatraSettings>(JsonConvert.SerializeObject(export));
            Assert.Equal(("0042", "7", "out", true, "secret"),
                (exportCopy.BranchOfficeCode, exportCopy.SkudNumber, exportCopy.Folder, exportCopy.CreateZip, exportCopy.ZipPassword));
            Assert.Equal("0000", JsonConvert.DeserializeObject<RalsatraSettings>("{}").BranchOfficeCode);
        }
    }
}
