// Stand-in for DevExpress XtraReports: the report document type.
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// A report document.
    /// </summary>
    public class XtraReport : Component
    {
    }
}
