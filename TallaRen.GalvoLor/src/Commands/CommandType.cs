/*
 * Byte-sized command codes: one service command and a set of group codes for device areas such as
 * doors and accounts.
 */
namespace TallaRen.GalvoLor.Commands
{
    internal enum ECommandType : byte
    {
        ServiceCommand = 18
    }

    internal enum EGroupCommandType : byte {
        Gates = 32,
        Settings = 33,
        Accounts = 34,
        TimeZones = 36,
        TimeIntervals = 37,
        AccessLevels = 38,
        Doors = 39,
        ReaderRule = 41,
        /// <summary>
        /// Inputs is 16, below every other group code (32 upward), so declaration order does not
        /// match value order.
        /// </summary>
        Inputs = 16,
        Holidays = 51,
        ReaderIndicators = 52,
        PushControl = 53
    }
}
