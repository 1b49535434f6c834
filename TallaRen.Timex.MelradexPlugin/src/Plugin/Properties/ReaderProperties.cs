/*
 * Holds per-reader settings: anti-passback mode, PIN timeout and first-card unblock reset count,
 * each behind a setter that notifies only on a real change. It also exposes the supported Wiegand
 * input formats as a read-only string.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Properties
{
    [JsonObject]
    internal sealed class ReaderProperties : NumberProperties
    {
        /// <summary>
        /// The count and timeout are bytes, so they are limited to 0 to 255 by the type rather than
        /// by any check here.
        /// </summary>
        private byte firstCardUnblockResetCount;
        private byte timeoutPin;
        private bool zppMode;

        /// <summary>
        /// WiegandInputFormat returns this constant and has no setter, so Newtonsoft.Json writes it
        /// out but has nothing to assign on read, and it never raises a change.
        /// </summary>
        private const string WiegandFormats = "8(Pin),26,34,64";

        [DXDisplayName(typeof(ReaderProperties), "Format")]
        public string WiegandInputFormat => WiegandFormats;

        [DXDisplayName(typeof(AccessPointProperties), "AntiPassback")]
        public bool ZppMode
        {
            get { return zppMode; }
            set
            {
                if (zppMode == value) return;
                zppMode = value;
                OnPropertyChanged(nameof(ZppMode));
            }
        }

        [DXDisplayName(typeof(AccessPointProperties), "PinTimeout")]
        public byte TimeoutPin
        {
            get { return timeoutPin; }
            set
            {
                if (timeoutPin == value) return;
                timeoutPin = value;
                OnPropertyChanged(nameof(TimeoutPin));
            }
        }

        [DXDisplayName(typeof(AccessPointProperties), "FirstCardUnblockResetCount")]
        public byte FirstCardUnblockResetCount
        {
            get { return firstCardUnblockResetCount; }
            set
            {
                if (firstCardUnblockResetCount == value) return;
                firstCardUnblockResetCount = value;
                OnPropertyChanged(nameof(FirstCardUnblockResetCount));
            }
        }
    }
}
