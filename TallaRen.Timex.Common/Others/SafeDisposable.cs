using System;
using System.ServiceModel;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// Holds an object whose Dispose may throw, such as a WCF client whose channel failed: disposing
    /// the holder closes it, or aborts a communication object that cannot be closed, and throws
    /// nothing.
    /// </summary>
    public sealed class SafeDisposable<T> : IDisposable
        where T : IDisposable
    {
        public SafeDisposable(T instance)
        {
            this.Instance = instance;
        }

        public T Instance { get; }

        public void Dispose()
        {
            try
            {
                this.Instance?.Dispose();
            }
            catch (Exception)
            {
                (this.Instance as ICommunicationObject)?.Abort();
            }
        }
    }

    public static class SafeDisposableExtensions
    {
        public static SafeDisposable<T> AsSafeDisposable<T>(this T instance)
            where T : IDisposable
        {
            return new SafeDisposable<T>(instance);
        }
    }
}
