using System.Windows.Forms;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A camera that shows its live picture in a control.
    /// </summary>
    public interface IPlayOnlineVideo
    {
        Control PlayOnlineVideo(IElementContainer elementContainer);
    }
}
