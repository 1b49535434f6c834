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

        public Canceler(CancellationToken token)
        {
            this.token = token;
        }

        public bool IsCancellationRequested => this.token.IsCancellationRequested;

        public void ThrowIfCancellationRequested()
        {
            this.token.ThrowIfCancellationRequested();
        }

        public void ThrowIfCancellationRequested(int millisecondsTimeout)
        {
            this.token.WaitHandle.WaitOne(millisecondsTimeout);
            this.token.ThrowIfCancellationRequested();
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
