using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A door that can be closed on command.
    /// </summary>
    public interface ICloseDoor
    {
        void CloseDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
