/*
 * Authentication event codes for logs, exposed to COM with a fixed GUID. Zero is unknown; from 2
 * to 13 each TERMINAL member is even and its CARD counterpart is the next odd value, e.g.
 * PKS_TERMINAL 6 and PKS_CARD 7.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("05281033-C4ED-402B-91EF-CCDA24849644")]
    public enum AuthenticationLogEvent
    {
        UNKNOWN_AUTH = 0,
        AUTH_CTL_WDB_ID = 1,
        AUTH_CTL_WODB_ID_ONLY_TERMINAL = 2,
        AUTH_CTL_WODB_ID_ONLY_CARD = 3,
        AUTH_CTL_WODB_PIN_THEN_PKS_TERMINAL = 4,
        AUTH_CTL_WODB_PIN_THEN_PKS_CARD = 5,
        AUTH_CTL_WODB_PKS_TERMINAL = 6,
        AUTH_CTL_WODB_PKS_CARD = 7,
        AUTH_CTL_WODB_PIN_THEN_BIOPIN_TERMINAL = 8,
        AUTH_CTL_WODB_PIN_THEN_BIOPIN_CARD = 9,
        AUTH_CTL_WODB_PIN_TERMINAL = 10,
        AUTH_CTL_WODB_PIN_CARD = 11,
        AUTH_CTL_WODB_BIOPIN_TERMINAL = 12,
        AUTH_CTL_WODB_BIOPIN_CARD = 13,
    }
}
