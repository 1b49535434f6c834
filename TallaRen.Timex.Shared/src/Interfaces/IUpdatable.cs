using System;

namespace TallaRen.Timex.Shared.Interfaces
{
    /// <summary>
    /// A record that flags its own changes and, when asked on commit, turns the flag into the
    /// TimeForUpdate stamp that synchronisation reads.
    /// </summary>
    public interface IUpdatable
    {
        void SetChangingTimeIfNeed(DateTime changingTime);
    }
}
