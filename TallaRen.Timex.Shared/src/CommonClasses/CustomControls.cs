/*
 * Provides DevExpress editor helpers. QuarterSpin steps a date by calendar quarters. Card does
 * binary-string arithmetic that packs a 16-bit site code and a 16-bit card code into one 32-bit
 * number, and splits them back out. The ValidationRule subclasses report warnings for empty
 * fields, duplicate names, card numbers out of range and host names. CustomValidationRules chains
 * other rules and takes on the message and type of the first one that fails.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using TallaRen.Timex.Shared.Resources;

namespace TallaRen.Timex.Shared.CommonClasses
    {


    #region Custom QuarterSpin

    public sealed class QuarterSpin : SpinEdit
        {
        /// <summary>
        /// Holds the selected date, which starts as the current moment. The spin buttons move it
        /// relative to the start of its quarter.
        /// </summary>
        private DateTime date;

        public QuarterSpin()
            {
            date = DateTime.Now;
            }

        public DateTime Value
            {
            get
                {
                return date;
                }
            set
                {
                date = value;
                // Raises the editor's properties-changed notification after the new date is
                // stored.
                OnPropertiesChanged();
                }
            }

        /// <summary>
        /// The last day of the quarter that holds the date: 15 May gives 30 Jun.
        /// </summary>
        public DateTime GetEndOffQuarter()
            {
            return GetStartOfQuater().AddMonths(3).AddDays(-1);
            }

        public DateTime GetStartOfQuater()
            {
            const int qstateToStartMonth = 1;
            // The day goes back to the 1st and the month back by (Month - 1)%3: 31 May gives
            // 1 Apr, 20 Aug gives 1 Jul, 3 Dec gives 1 Oct.
            return date.AddDays(-date.Day + 1).AddMonths(-((date.Month - qstateToStartMonth)%3));
            }

        /// <summary>
        /// From a quarter start, going back two months lands in the middle month of the previous
        /// quarter, so the next quarter lookup resolves there: 1 Apr goes to 1 Feb, whose quarter
        /// starts 1 Jan.
        /// </summary>
        protected override void OnPressSpinDown()
            {
            const int qstateToPreviousMonth = -2;
            base.OnPressSpinDown();
            Value = GetStartOfQuater().AddMonths(qstateToPreviousMonth);
            }

        /// <summary>
        /// Going forward four months from a quarter start lands in the middle month of the next
        /// quarter: 1 Apr goes to 1 Aug, whose quarter starts 1 Jul.
        /// </summary>
        protected override void OnPressSpinUp()
            {
            const int qstateToNextMonth = 4;
            base.OnPressSpinUp();
            Value = GetStartOfQuater().AddMonths(qstateToNextMonth);
            }
        }

    #endregion

    #region Custom Card

    public static class Card
        {
        /// <summary>
        /// Any value above 32 bits is a big card, and its site and card codes are reported as 0.
        /// </summary>
        public static bool IsBigCard(ulong card)
            {
            const uint maxSmallIdValue = uint.MaxValue; //FFFFFFFF -> 32-bit
            return card > maxSmallIdValue;
            }

        /// <summary>
        /// The site code becomes the upper 16 bits and the card code the lower 16: site 1 and card
        /// 5 give binary 1 followed by 0000000000000101, which is 65541.
        /// </summary>
        public static ulong CalculateFullCode(ushort cardValue, ushort siteValue)
            {
            var siteString = Convert.ToString(siteValue, 2).PadLeft(16, '0');
                       //Set the card value & the site value to their 16 right bits
            var cardString = siteString + Convert.ToString(cardValue, 2).PadLeft(16, '0');
            return Convert.ToUInt64(cardString.PadLeft(32, '0'), 2);
            }

        public static ushort? CalculateSiteCode(ulong card)
            {
            return CalculateCode(card, 32);
            }

        /// <summary>
        /// The value is written as a 64-character binary string, and 16 characters are read from
        /// startIndex. An index of 32 reads bits 31–16 (the site) and 48 reads bits 15–0 (the
        /// card), so 65541 gives site 1 and card 5. Zero gives null.
        /// </summary>
        private static ushort? CalculateCode(ulong card, int startIndex)
            {
            if (card == 0)
                return null;

            var cardString = Convert.ToString((long)card, 2).PadLeft(64, '0');
            return IsBigCard(card)
                ? (ushort)0
                : Convert.ToUInt16(cardString.Substring(startIndex, 16), 2);
            }

        public static ushort? CalculateCardCode(ulong card)
            {
            return CalculateCode(card, 48);
            }

        internal static string GetSiteAndCardCode(ulong card)
            {
            // Gives "site, card", for example "1, 5". A zero card formats both nulls as empty,
            // giving ", ".
            return String.Format("{0}, {1}",CalculateSiteCode(card),CalculateCardCode(card));
            }
        }

    #endregion

    #region Validation Rules

    public sealed class CustomValidationRuleNonEmpty : ValidationRule
        {
        public CustomValidationRuleNonEmpty(string pole)
            {
            ErrorText = string.Format(ResManager.PoleNeMojetBitPustim, pole);
            ErrorType = ErrorType.Warning;
            }

        public override bool Validate(Control control, object value)
            {
            // Null input fails, and so does text that is empty after trimming, such as "   ".
            return value != null && value.ToString().Trim().Length > 0;
            }
        }

    public sealed class CustomValidationRuleUniqName<T> : ValidationRule
        {
        private readonly System.Collections.Generic.IEnumerable<T> collection;

        public CustomValidationRuleUniqName(System.Collections.Generic.IEnumerable<T> collection)
            {
            this.collection = collection;
            ErrorText = ResManager.DublicateName;
            ErrorType = ErrorType.Warning;
            }

        public override bool Validate(Control control, object value)
            {
            // The trimmed value is compared against each item's untrimmed ToString,
            // case-sensitively under the current culture. The collection is enumerated on every
            // call, so items added later are checked too.
            return value != null && value.ToString().Trim().Length > 0 &&
                   collection.All(item => !string.Equals(item.ToString(), value.ToString().Trim(), StringComparison.CurrentCulture));
            }
        }

    public sealed class CustomValidationRuleCardNumberIsNotSupportedByZK : ValidationRule
        {
        public CustomValidationRuleCardNumberIsNotSupportedByZK()
            {
            ErrorText = ResManager.CardNumberIsNotSupportedByZK;
            ErrorType = ErrorType.Warning;
            }

        public override bool Validate(Control control, object value)
            {
            // Null or empty input passes. Otherwise the trimmed number must not exceed
            // int.MaxValue, which is 2147483647.
            return string.IsNullOrEmpty(value == null ? null : value.ToString()) ||
                Convert.ToUInt64(value.ToString().Trim()) <= int.MaxValue;
            }
        }

    public sealed class CustomValidationRuleCardNumberIsNotSupportedByWands : ValidationRule
        {
        public CustomValidationRuleCardNumberIsNotSupportedByWands()
            {
            ErrorText = ResManager.IdentifierIsNotSupportedByLegacyGuardTours;
            ErrorType = ErrorType.Warning;
            }

        public override bool Validate(Control control, object value)
            {
            // The identifier must fit in 24 bits: at most 16777215.
            return value.SafelyGetValue(val => Convert.ToUInt64(val.ToString().Trim()) <= 16777215,
                true);
            }
        }

    public sealed class CustomValidationRules : ValidationRule
        {
        public CustomValidationRules()
            {
            Rules = new System.Collections.Generic.List<ValidationRule>();
            }

        public System.Collections.Generic.List<ValidationRule> Rules { get; set; }

        public override bool Validate(Control control, object value)
            {
            // Rules run in list order, and Where is lazy, so evaluation stops at the first
            // failure. That rule's text and type are copied so the error provider shows its
            // message. An empty list always passes.
            foreach (var error in Rules.Where(rule => !rule.Validate(control, value)))
                {
                ErrorText = error.ErrorText;
                ErrorType = error.ErrorType;
                return false;
                }
            return true;
            }
        }

    public sealed class CustomValidationRuleUrl : ValidationRule
        {
        public CustomValidationRuleUrl(string pole)
            {
            ErrorText = string.Format(ResManager.InvalidDomainName, pole);
            ErrorType = ErrorType.Warning;
            }

        public override bool Validate(Control control, object value)
            {
            // Whether the text is acceptable rests entirely on DnsResolver.IsValidHostName.
            return DnsResolver.IsValidHostName(value.ToString());
            }
        }

    #endregion
    }
