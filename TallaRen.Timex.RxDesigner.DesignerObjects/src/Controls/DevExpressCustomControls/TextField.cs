using DevExpress.XtraReports.UI;

namespace TallaRen.Timex.RxDesigner.Controls.DevExpressCustomControls
{
    /// <summary>
    /// The badge report's label for an employee field.
    /// </summary>
    public class TextField : XRLabel
    {
    }
}
