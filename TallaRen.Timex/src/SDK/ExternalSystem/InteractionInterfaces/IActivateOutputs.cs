using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An output that can be switched on and off.
    /// </summary>
    public interface IActivateOutputs
    {
        void TurnOnOutput(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);

        void TurnOffOutput(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
