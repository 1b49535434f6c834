using System;
using System.Reactive.Disposables;
using System.Threading;

namespace TallaRen.Timex.Common.Others
{
    public static class ReaderWriterLockSlimExtensions
    {
        /// <summary>
        /// Enters the write lock; disposing the result leaves it.
        /// </summary>
        public static IDisposable WriteLock(this ReaderWriterLockSlim locker)
        {
            locker.EnterWriteLock();
            return Disposable.Create(locker.ExitWriteLock);
        }
    }
}
