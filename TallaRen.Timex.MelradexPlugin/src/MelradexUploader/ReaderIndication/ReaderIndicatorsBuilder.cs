/*
 * Turns indication settings read from the XML file into ReaderIndicatorsConfigSdk objects, one per
 * reader event type. SetIndicationConfig gives the indicator type "empty" priority over "default",
 * and uses the listed configs only when neither name appears. Each config carries a binary mask
 * string, a period and a count, which become a ReaderIndicator for the green LED, red LED or
 * buzzer.
 */
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.GalvoLor.Data;
using static TallaRen.GalvoLor.Data.Event;
using TallaRen.Timex.Shared.CommonClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.ReaderIndication
{
    internal static partial class ReaderIndicatorsBuilder
    {
        private const string IndicatorDefault = "default";
        private const string IndicatorEmpty = "empty";

        private static void SetIndicationConfig(IDictionary<EEventType, ReaderIndicatorsConfigSdk> dict, Indication indication, params EEventType[] events)
        {
            // If any config is named "empty", the events get a configuration with no indicators
            // set, whatever else is listed.
            if (indication.Config.Any(item => item.IndicatorType == IndicatorEmpty))
            {
                events.ForEach(item =>
                {
                    dict[item] = new ReaderIndicatorsConfigSdk(item, new ReaderIndicatorConfig());
                });

                return;
            }

            // A "default" config makes the events use BuildDefaultIndication instead of the listed
            // settings.
            if (indication.Config.Any(item =>  item.IndicatorType == IndicatorDefault))
            {
                events.ForEach(item =>
                {
                    dict[item] = BuildDefaultIndication(item);
                });

                return;
            }

            events.ForEach(item =>
            {
                // Assigning by key overwrites any earlier entry, so the last call for an event
                // type wins.
                dict[item] = new ReaderIndicatorsConfigSdk(item, indication.Config);
            });
        }
    }

    [Serializable]
    internal sealed class ReaderIndicatorsConfigSdk
    {
        public ReaderIndicatorsConfigSdk(EEventType eventType, IEnumerable<Config> indicationConfig)
        {
            EventType = eventType;

            ReaderIndicatorConfig = new ReaderIndicatorConfig();

            foreach (var config in indicationConfig)
            {
                // The mask is parsed as base-2 text, so "1010" gives 10; the error callback logs
                // the failure and throws ArgumentException.
                var indicatorMask = config.Mask.SafelyGetValue(mask => Convert.ToUInt32(mask, 2), 0u, ex =>
                {
                    ex.Log();
                    throw new ArgumentException("Wrong reader indicator mask");
                });

                // Keyed by indicator type, so a later config for the same indicator replaces an
                // earlier one.
                ReaderIndicatorConfig[GetIndicatorType(config.IndicatorType)] = new ReaderIndicator(indicatorMask, config.Period, config.Count);
            }
        }

        public ReaderIndicatorsConfigSdk(
            EEventType eventType,
            ReaderIndicatorConfig config)
        {
            EventType = eventType;
            ReaderIndicatorConfig = config;
        }

        public ReaderIndicatorsConfigSdk()
        {
        }

        public ReaderIndicatorConfig ReaderIndicatorConfig { get; set; }

        public EEventType EventType { get; set; }

        /// <summary>
        /// Matches lowercase names exactly; any other name, including "Green", throws.
        /// </summary>
        private static ReaderIndicatorType GetIndicatorType(string type)
        {
            switch (type)
            {
                case "green":
                    return ReaderIndicatorType.GreenLed;

                case "red":
                    return ReaderIndicatorType.RedLed;

                case "buzzer":
                    return ReaderIndicatorType.Buzzer;

                default:
                    throw new ArgumentOutOfRangeException(string.Format("Wrong idicator type \"{0}\"", type));
            }
        }

        private bool Equals(ReaderIndicatorsConfigSdk other)
        {
            // Two configs are equal when their event types match and their indicator
            // configurations are equal by object.Equals.
            return Equals(ReaderIndicatorConfig, other.ReaderIndicatorConfig) && EventType == other.EventType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as ReaderIndicatorsConfigSdk;
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the same two values that Equals compares, with a null configuration
                // counting as 0.
                return ((ReaderIndicatorConfig != null ? ReaderIndicatorConfig.GetHashCode() : 0) * 397) ^ (int)EventType;
            }
        }
    }
}
