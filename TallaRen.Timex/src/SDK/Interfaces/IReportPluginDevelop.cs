/*
 * Exports default reports as DevExpress XtraReport objects, unlike ReportLayout's raw bytes.
 */
using DevExpress.XtraReports.UI;

namespace TallaRen.Timex.SDK.Interfaces
{
    public interface IReportPluginDevelop
    {
        XtraReport[] ExportDefaultXtraReports();
    }
}
