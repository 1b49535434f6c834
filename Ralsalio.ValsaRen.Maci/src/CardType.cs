/*
 * Card technology reported by ICardInformation; four ISO 14443 part and variant combinations take
 * 0 to 3, then proximity and unknown follow.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("F49BB18F-B573-4E63-9D7A-D95866702D23")]
    public enum CardType
    {
        ISO_14443_3_A = 0,
        ISO_14443_3_B = 1,
        ISO_14443_4_A = 2,
        ISO_14443_4_B = 3,
        PROX_CARD = 4,
        UNKNOWN_CARD_TYPE = 5
    }
}
