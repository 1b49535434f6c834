using System;
using System.IO;
using System.Threading;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace PluginHost
{
    /// <summary>
    /// The stop request of one job: Ctrl+C, or the end of the time a job was given.
    /// </summary>
    internal sealed class Canceler : ICanceler
    {
        private readonly CancellationToken token;
        private readonly DateTime deadline;

        public Canceler(CancellationToken token, TimeSpan? limit)
        {
            this.token = token;
            this.deadline = limit.HasValue ? DateTime.UtcNow + limit.Value : DateTime.MaxValue;
        }

        public bool IsCancellationRequested => this.token.IsCancellationRequested || DateTime.UtcNow >= this.deadline;

        public void ThrowIfCancellationRequested()
        {
            if (this.IsCancellationRequested)
                throw new OperationCanceledException(this.token);
        }

        public void ThrowIfCancellationRequested(int millisecondsTimeout)
        {
            var timeout = TimeSpan.FromMilliseconds(millisecondsTimeout);
            var left = this.deadline - DateTime.UtcNow;
            // A wait that runs to the deadline ends the job, even if the clock reads a moment before it.
            var untilDeadline = left <= timeout;
            this.token.WaitHandle.WaitOne(untilDeadline ? (left > TimeSpan.Zero ? left : TimeSpan.Zero) : timeout);
            if (untilDeadline)
                throw new OperationCanceledException(this.token);
            this.ThrowIfCancellationRequested();
        }
    }

    /// <summary>
    /// Hands a job its canceler and prints the progress it reports.
    /// </summary>
    internal sealed class LifetimeInfo : ILifetimeInfo, IProgress<int>
    {
        private readonly TextWriter output;

        public LifetimeInfo(ICanceler canceler, TextWriter output)
        {
            this.Canceler = canceler;
            this.output = output;
        }

        public ICanceler Canceler { get; }

        public IProgress<int> Progress => this;

        public void Report(int value)
        {
            this.output.WriteLine($"progress {value}%");
        }
    }
}
