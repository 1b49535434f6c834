using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor.Data;
using static TallaRen.GalvoLor.Data.Event;

namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.ReaderIndication
{
    internal static partial class ReaderIndicatorsBuilder
    {
        /// <summary>
        /// The reader indications of the events the entries name; an entry for an event named before
        /// replaces the earlier one.
        /// </summary>
        public static IEnumerable<ReaderIndicatorsConfigSdk> Build(List<Indication> indications)
        {
            var dict = new Dictionary<EEventType, ReaderIndicatorsConfigSdk>();
            indications.ForEach(item => SetIndicationConfig(dict, item, item.Events ?? new EEventType[0]));
            return dict.Values.ToList();
        }

        /// <summary>
        /// The built-in signal: a granted access lights green with one beep, any other event red with
        /// two beeps.
        /// </summary>
        private static ReaderIndicatorsConfigSdk BuildDefaultIndication(EEventType eventType)
        {
            var config = new ReaderIndicatorConfig();
            if (eventType == EEventType.AccessGranted || eventType == EEventType.AccessGrantedDoorStayClosed || eventType == EEventType.AccessGrantedEnterOk)
            {
                config.GreenLed = new ReaderIndicator(0xFF, 10, 1);
                config.Buzzer = new ReaderIndicator(0x3, 10, 1);
            }
            else
            {
                config.RedLed = new ReaderIndicator(0xFF, 10, 1);
                config.Buzzer = new ReaderIndicator(0x33, 10, 1);
            }

            return new ReaderIndicatorsConfigSdk(eventType, config);
        }
    }
}
