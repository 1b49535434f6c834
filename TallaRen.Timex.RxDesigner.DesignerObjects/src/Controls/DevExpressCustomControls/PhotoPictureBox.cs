using DevExpress.XtraReports.UI;

namespace TallaRen.Timex.RxDesigner.Controls.DevExpressCustomControls
{
    /// <summary>
    /// The badge report's picture box for the employee photo.
    /// </summary>
    public class PhotoPictureBox : XRPictureBox
    {
    }
}
