using System.Collections.Generic;

namespace TallaRen.Timex.SDK.ExternalSystem.Interfaces
{
    /// <summary>
    /// An element that access levels can name, such as a reader, with the identification modes
    /// it supports.
    /// </summary>
    public interface IAccessLevelParticipator
    {
        IEnumerable<EIdentificationMode> AvailableIdentificationModes { get; }
    }
}
