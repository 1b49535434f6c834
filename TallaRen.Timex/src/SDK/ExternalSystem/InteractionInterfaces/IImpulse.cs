using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An output that can give a pulse; without a duration the element's own one is used.
    /// </summary>
    public interface IImpulse
    {
        void Impulse(IElementContainer elementContainer, int? duration, ILifetimeInfo lifetimeInfo);
    }
}
