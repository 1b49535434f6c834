using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element whose device can be restarted.
    /// </summary>
    public interface IRestart
    {
        void Restart(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
