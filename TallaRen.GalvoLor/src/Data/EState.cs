/*
 * Byte flag codes for door, reader-access and relay states, each in the 0x97–0xB5 range.
 */
namespace TallaRen.GalvoLor.Data
{
    internal enum EState : byte
    {
        FlagDoorOpenClose = 0x97,
        FlagDoorMode = 0x98,
        FlagDoorForced = 0x9C,
        FlagDoorLeftOpen = 0x9D,
        FlagReaderAccessGranted = 0xA1,
        FlagRelayActivatedDeactivated = 0xB5
    }
}
