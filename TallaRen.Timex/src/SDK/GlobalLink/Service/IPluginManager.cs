using System.Reactive.Concurrency;

namespace TallaRen.Timex.SDK.GlobalLink.Service
{
    /// <summary>
    /// The service side of a rule-engine plugin. Init comes first; each round of rule checks is
    /// framed by BeginCheck and EndCheck, so a manager can save the round's work at once.
    /// </summary>
    public interface IPluginManager<T> : IPluginProvider<T>
    {
        /// <summary>
        /// The scheduler is the service's one event loop, on which the manager runs its reloads.
        /// </summary>
        void Init(EventLoopScheduler scheduler);

        void BeginCheck();

        void EndCheck();
    }
}
