using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An input that can be put under watch.
    /// </summary>
    public interface IActivate
    {
        void Activate(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
