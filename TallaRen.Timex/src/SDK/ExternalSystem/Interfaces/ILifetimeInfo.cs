using System;

namespace TallaRen.Timex.SDK.ExternalSystem.Interfaces
{
    /// <summary>
    /// What the host gives a long plugin job: the stop request and a sink for its progress in
    /// percent.
    /// </summary>
    public interface ILifetimeInfo
    {
        ICanceler Canceler { get; }

        IProgress<int> Progress { get; }
    }
}
