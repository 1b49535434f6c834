/*
 * Serial duplex mode, where zero means none is set, 1 is half duplex and 2 full duplex.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("720ADA53-C083-4DEA-9955-158C8F77587F")]
    public enum CommunicationSystem
    {
        NO_COMMUNICATION_SYSTEM = 0,
        HALF_DUPLEX = 1,
        FULL_DUPLEX = 2
    }
}
