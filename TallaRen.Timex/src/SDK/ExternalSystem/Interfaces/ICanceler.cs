namespace TallaRen.Timex.SDK.ExternalSystem.Interfaces
{
    /// <summary>
    /// The host's stop request for a running plugin job. The Throw methods end the job with an
    /// OperationCanceledException once a stop is requested.
    /// </summary>
    public interface ICanceler
    {
        bool IsCancellationRequested { get; }

        void ThrowIfCancellationRequested();

        /// <summary>
        /// Waits up to the given number of milliseconds for a stop request, and throws as soon as
        /// one comes; plugins use it as a pause between polls.
        /// </summary>
        void ThrowIfCancellationRequested(int millisecondsTimeout);
    }
}
