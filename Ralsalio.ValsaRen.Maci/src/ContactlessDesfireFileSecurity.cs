/*
 * DESFire file communication modes: plain 0, MACing 1 and fully enciphered 2, with plain as the
 * default value.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("EC836207-5847-4A96-9F1E-5A38C236402B")]
    public enum ContactlessDesfireFileSecurity
    {
        DESFIRE_PLAIN_COMM_MODE = 0,
        DESFIRE_MACING_COMM_MODE = 1,
        DESFIRE_FULL_ENCIPHERED_COMM_MODE = 2
    }
}
