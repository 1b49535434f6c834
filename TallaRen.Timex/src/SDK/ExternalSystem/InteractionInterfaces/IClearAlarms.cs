using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element whose device alarms can be reset.
    /// </summary>
    public interface IClearAlarms
    {
        void ClearAlarms(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
