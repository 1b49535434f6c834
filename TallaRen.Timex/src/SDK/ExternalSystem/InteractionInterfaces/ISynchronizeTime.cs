using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element whose device clock can be set to the host's time.
    /// </summary>
    public interface ISynchronizeTime
    {
        void SynchronizeTime(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
