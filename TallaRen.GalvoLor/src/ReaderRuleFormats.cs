/*
 * Builds reader rules for PIN entry and for Wiegand card formats with parity. Each EFormat value
 * equals its total bit length, and that value drives the rule's length and group layout.
 */
using TallaRen.GalvoLor.Data;

// ReSharper disable once CheckNamespace
namespace TallaRen.GalvoLor
{
    public static class ReaderRuleFormats
    {
        public enum EFormat
        {
            Wiegand26 = 26,
            Wiegand34 = 34,
            Wiegand64 = 64,
        }
        /// <summary>
        /// The rule is type 0 with length 8 and a single active group of 4 starting at 0.
        /// </summary>
        public static ReaderRule CreatePinRule(ushort number)
        {
            return new ReaderRule
            {
                Number = number,
                Type = 0,
                Length = 8,
                Groups ={ new ReaderRule.Group { Start = 0, Length = 4, IsActive = true }, },
            };
        }
        public static ReaderRule CreateWiegandWithParityRule(ushort number, EFormat formatType = EFormat.Wiegand26)
        {
            // Half the data bits, excluding the two parity bits: Wiegand26 gives 12, Wiegand34
            // gives 16 and Wiegand64 gives 31. The first group covers bits 1–12 with its check
            // byte at 0, and the second covers bits 13–24 with its check byte at 25, which is
            // formatType − 1.
            var half = (byte)((int)formatType - 2) / 2;
            return new ReaderRule
            {
                Number = number,
                Type = 1,
                Length = (ushort)formatType,
                Groups =
                {
                    new ReaderRule.Group () { Start = 1, Length = (byte)half, CrcStatus = 2, CrcByteNumber = 0, IsActive = true},
                    new ReaderRule.Group () { Start = (byte)(half+1), Length = (byte)half, CrcStatus = 1, CrcByteNumber = (byte)((int)formatType-1), IsActive = true},
                }
            };
        }
    }
}
