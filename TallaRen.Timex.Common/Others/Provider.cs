using System;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// One shared instance of T for the whole process, counted by its holders: the first Create makes it, each
    /// Create gives a holder of the same instance, and when the last holder is disposed the instance is released
    /// (the next Create makes a new one).
    /// </summary>
    public sealed class Provider<T> : IDisposable
        where T : class
    {
        private static readonly object SyncRoot = new object();
        private static T shared;
        private static Action<T> release;
        private static int holders;

        private bool disposed;

        private Provider(T instance)
        {
            this.Instance = instance;
        }

        public T Instance { get; }

        /// <summary>
        /// A holder of the shared instance; create and release are used only when there is none yet.
        /// </summary>
        public static Provider<T> Create(Func<T> create, Action<T> releaseInstance)
        {
            lock (SyncRoot)
            {
                if (holders == 0)
                {
                    shared = create();
                    release = releaseInstance;
                }

                holders++;
                return new Provider<T>(shared);
            }
        }

        public void Dispose()
        {
            lock (SyncRoot)
            {
                if (this.disposed)
                {
                    return;
                }

                this.disposed = true;
                if (--holders == 0)
                {
                    release?.Invoke(shared);
                    shared = null;
                }
            }
        }
    }
}
