/*
 * Subtypes for files: audio cues take 1 to 5, pictures 6 and 7, SSL profiles 8 and 9. Nothing in
 * these enums ties a subtype to its FileType member.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("9D15B89D-EEC1-4CA7-A374-E372307B687A")]
    public enum FileSubType
    {
        UNKNOWN_SUB_TYPE = 0,
        AUDIO_VERIFICATION_FAILED = 1,
        AUDIO_VERIFICATION_SUCCEEDED = 2,
        AUDIO_MESSAGE_ATTENTION = 3,
        AUDIO_TAMPER = 4,
        AUDIO_TEST = 5,
        PICTURE_DYNAMIC_MESSAGE = 6,
        PICTURE_WALLPAPER = 7,
        SSL_PROFILE_0 = 8,
        SSL_PROFILE_1 = 9
    }
}
