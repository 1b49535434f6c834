using System;

namespace TallaRen.GalvoLor.Communication.Realtime.Interfaces
{
    /// <summary>
    /// Listener manager.
    /// </summary>
    /// <typeparam name="T">Config type.</typeparam>
    /// <typeparam name="T1">Type of realtime data.</typeparam>
    public interface IListenerManager<in T, out T1>
    {
        /// <summary>
        /// Returns a stream of live data for the given settings; the settings type is contravariant
        /// and the data type covariant.
        /// </summary>
        IObservable<T1> GetRealtimeObserver(T settings);
        string ResolveId(T settings);
    }
}
