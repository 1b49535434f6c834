using System.Windows.Forms;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A camera that shows a recording in a control; the settings name the recording.
    /// </summary>
    public interface IPlayArchiveVideo
    {
        Control PlayArchiveVideo(IElementContainer elementContainer, string recordSettings);
    }
}
