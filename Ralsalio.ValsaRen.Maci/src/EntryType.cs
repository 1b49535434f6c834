/*
 * Log entry kinds: MA2G entries split into authentify, identify and bio events, MA5G has a single
 * kind, and unknown is zero.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("46615C3D-9452-456E-81DA-31CA2A5A6D67")]
    public enum EntryType
    {
        UNKNOWN_ENTRY_TYPE = 0,
        MA2G_AUTHENTIFY_ENTRY = 1,
        MA2G_IDENTIFY_ENTRY = 2,
        MA2G_BIO_EVENTS_ENTRY = 3,
        MA5G_ENTRY = 4
    }
}
