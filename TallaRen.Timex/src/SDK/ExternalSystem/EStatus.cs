using System;

namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// The state an element reports about its device. Bits, so an element can combine them (a
    /// second channel lost while the first is connected).
    /// </summary>
    [Flags]
    public enum EStatus : long
    {
        None = 0,
        Ok = 1,
        Error = 2,
        Connected = 4,
        NotConnected = 8,
        NotConnectedSecondChannel = 16,
        ConnectionFiled = 32,
        Unreachable = 64,
        Record = 128,
        Relevant = 256,
        NotRelevantXmlHashAsBit = 512,
    }
}
