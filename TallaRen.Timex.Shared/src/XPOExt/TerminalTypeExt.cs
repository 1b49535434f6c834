using System;
using System.Linq;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Ext;

namespace TallaRen.Timex.Shared.XPOExt
{
    /// <summary>
    /// Terminal settings between the model's values and the numbers and names the terminals keep.
    /// </summary>
    public static class TerminalTypeExt
    {
        /// <summary>
        /// Matching scores of a fingerprint, 1:1 and 1:N, for Low, Normal and High.
        /// </summary>
        private static readonly int[] OneToOneScores = { 10, 15, 25 };
        private static readonly int[] OneToNScores = { 25, 35, 45 };

        public static BaudRate BaudRateFromInt(int value)
        {
            return (BaudRate)value;
        }

        /// <summary>
        /// A terminal with custom Wiegand formats keeps the format's name, others its number.
        /// </summary>
        public static TerminalWiegandOutputFormat WOFormatFromStr(bool customWiegand, string value)
        {
            return customWiegand
                ? (TerminalWiegandOutputFormat)Enum.Parse(typeof(TerminalWiegandOutputFormat), value, true)
                : (TerminalWiegandOutputFormat)int.Parse(value);
        }

        public static string WOFormatToStr(this TerminalWiegandOutputFormat format, bool customWiegand)
        {
            return customWiegand ? format.ToString() : ((int)format).ToString();
        }

        /// <summary>
        /// The threshold whose score is nearest to the terminal's.
        /// </summary>
        public static TerminalThreshold ThresholdOneToOneFromInt(this int value)
        {
            return FromScore(OneToOneScores, value);
        }

        public static TerminalThreshold ThresholdOneToNFromInt(this int value)
        {
            return FromScore(OneToNScores, value);
        }

        public static int ThresholdOneToOneToInt(this TerminalThreshold threshold)
        {
            return OneToOneScores[(int)threshold];
        }

        public static int ThresholdOneToNToInt(this TerminalThreshold threshold)
        {
            return OneToNScores[(int)threshold];
        }

        /// <summary>
        /// The verify type of a PullSDK panel's door: 1 finger only, 4 card only, 3 password only,
        /// 11 card and password, 6 card or finger (the mode a door falls back to).
        /// </summary>
        public static int ToPullZK(this EIdentificationMode mode)
        {
            switch (mode)
            {
                case EIdentificationMode.Card:
                    return 4;
                case EIdentificationMode.Pass:
                    return 3;
                case EIdentificationMode.CardAndPin:
                    return 11;
                case EIdentificationMode.CardOrPin:
                    return 6;
                default:
                    return 1;
            }
        }

        public static EIdentificationMode IdentificationModeFromPullZK(int verifyType)
        {
            switch (verifyType)
            {
                case 4:
                    return EIdentificationMode.Card;
                case 3:
                    return EIdentificationMode.Pass;
                case 11:
                    return EIdentificationMode.CardAndPin;
                case 6:
                    return EIdentificationMode.CardOrPin;
                default:
                    return EIdentificationMode.None;
            }
        }

        /// <summary>
        /// A PullSDK panel's door sensor type: 0 none, 1 normally open, 2 normally closed.
        /// </summary>
        public static int ConvertPolojDveriToPullZK(this PolojDveri position)
        {
            return (int)position;
        }

        private static TerminalThreshold FromScore(int[] scores, int value)
        {
            return (TerminalThreshold)Enumerable.Range(0, scores.Length).OrderBy(index => Math.Abs(scores[index] - value)).First();
        }
    }
}
