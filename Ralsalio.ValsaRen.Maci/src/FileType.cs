/*
 * Kinds of file, numbered 0 to 7 with zero as unknown; FileSubType refines the audio, picture and
 * SSL kinds.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("683899EE-C2C6-4CD7-86E3-C2B2630F664B")]
    public enum FileType
    {
        UNKNOWN_FILE_TYPE = 0,
        VIDEO = 1,
        AUDIO = 2,
        PICTURE = 3,
        STOLEN_CARD_LIST = 4,
        DIAGNOSTIC_INFO = 5,
        SSL_COMPONENT = 6,
        LANGUAGE = 7,
    }
}
