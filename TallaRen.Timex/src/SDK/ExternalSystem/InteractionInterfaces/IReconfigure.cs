using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element whose whole configuration can be uploaded to its device again.
    /// </summary>
    public interface IReconfigure
    {
        void Reconfigure(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
