using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A door that can be opened on command.
    /// </summary>
    public interface IOpenDoor
    {
        void OpenDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
