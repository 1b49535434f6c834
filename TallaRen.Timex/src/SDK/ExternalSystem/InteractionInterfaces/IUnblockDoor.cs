using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A door that can be unblocked, so that it stays free.
    /// </summary>
    public interface IUnblockDoor
    {
        void UnblockDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
