using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An input that can be taken out of watch.
    /// </summary>
    public interface IDeactivate
    {
        void Deactivate(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
