/*
 * Serial speeds whose numeric values equal the rate itself, so BAUD_RATE_19200 casts to 19200;
 * zero means no rate is set.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("2FEAB332-EF58-479A-AB68-DF888DEA1F01")]
    public enum BaudRate
    {
        NO_BAUD_RATE = 0,
        BAUD_RATE_9600 = 9600,
        BAUD_RATE_19200 = 19200,
        BAUD_RATE_38400 = 38400,
        BAUD_RATE_57600 = 57600,
        BAUD_RATE_115200 = 115200
    }
}
