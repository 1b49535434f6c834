using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element that finds out its own status and that of the elements below it.
    /// </summary>
    public interface IStatusWithChildren
    {
        void UpdateStatus(IElementContainer elementContainer, ICanceler canceler);
    }
}
