using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A camera that records on command; Record returns what names the recording.
    /// </summary>
    public interface IRecord
    {
        string Record(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);

        void StopRecord(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo);
    }
}
