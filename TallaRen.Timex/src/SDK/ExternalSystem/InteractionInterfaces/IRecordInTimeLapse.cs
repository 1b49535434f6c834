using System;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A camera that records for a given time; the result names the recording.
    /// </summary>
    public interface IRecordInTimeLapse
    {
        string RecordInTimeLapse(IElementContainer elementContainer, TimeSpan recordDuration, ILifetimeInfo lifetimeInfo);
    }
}
