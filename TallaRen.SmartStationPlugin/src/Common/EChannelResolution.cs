namespace TallaRen.SmartStationPlugin.Common
{
    /// <summary>
    /// The streams a camera gives the recorder, each a channel of its own.
    /// </summary>
    internal enum EChannelResolution
    {
        High,
        Low,
    }
}
