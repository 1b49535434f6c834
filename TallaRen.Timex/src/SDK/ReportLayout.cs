/*
 * Named report layout held as raw bytes, returned by IReportPlugin.ExportDefaultLayouts.
 */
namespace TallaRen.Timex.SDK
{
    public class ReportLayout
    {
        public byte[] Data { get; set; }
        public string Name { get; set; }
    }
}
