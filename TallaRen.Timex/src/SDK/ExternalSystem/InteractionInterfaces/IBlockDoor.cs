using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A door that can be blocked, so that nobody passes.
    /// </summary>
    public interface IBlockDoor
    {
        void BlockDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
