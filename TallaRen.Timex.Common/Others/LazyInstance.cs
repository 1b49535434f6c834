using System;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// An instance made by the factory on first use; RecreateInstance drops it, so the next use makes
    /// a new one.
    /// </summary>
    public sealed class LazyInstance<T>
    {
        private readonly Func<T> factory;
        private volatile Lazy<T> lazy;

        public LazyInstance(Func<T> factory)
        {
            this.factory = factory;
            this.lazy = new Lazy<T>(factory);
        }

        public T Instance => this.lazy.Value;

        public void RecreateInstance()
        {
            this.lazy = new Lazy<T>(this.factory);
        }
    }
}
