using System;

namespace TallaRen.Timex.SDK.GlobalLink
{
    /// <summary>
    /// Hands out plugins of the types its factory lists, one per rule part, and takes them back.
    /// </summary>
    public interface IPluginProvider<T> : IDisposable
    {
        T Get(string type);

        void TakeAway(T plugin);
    }
}
