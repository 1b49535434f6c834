using System.Globalization;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors.Controls;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.MelradexPlugin.Common
{
    /// <summary>
    /// Checks of the values the plugin's editors take, by what the controller holds.
    /// </summary>
    internal static class ValidationHelper
    {
        public static string InvalidPasswordError => ResManager.InvalidPassword;

        /// <summary>
        /// Seconds whose controller time steps fit an int.
        /// </summary>
        public static ValidationResult ValidateMelradexTimeInt(this string value)
        {
            return Validate(value, int.MaxValue / Common.ConvertToMelradexTime(1));
        }

        /// <summary>
        /// Seconds whose controller time steps fit a byte (0 to 25).
        /// </summary>
        public static ValidationResult ValidateMelradexTimeByte(string value)
        {
            return Validate(value, byte.MaxValue / Common.ConvertToMelradexTime(1));
        }

        public static ValidationResult ValidateByte(string value)
        {
            return Validate(value, byte.MaxValue);
        }

        public static ValidationResult ValidateControllerNumber(string value)
        {
            return Validate(value, uint.MaxValue);
        }

        /// <summary>
        /// The connection password is a number the controller keeps as an unsigned int.
        /// </summary>
        public static ValidationResult ValidatePassword(string value)
        {
            return uint.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out _) ? new ValidationResult() : new ValidationResult(InvalidPasswordError);
        }

        /// <summary>
        /// Six hexadecimal bytes separated by colons.
        /// </summary>
        public static ValidationResult ValidateMacAddress(string value)
        {
            return Regex.IsMatch(value ?? string.Empty, "^([0-9A-Fa-f]{2}:){5}[0-9A-Fa-f]{2}$") ? new ValidationResult() : new ValidationResult(ResManager.InvalidValue);
        }

        public static string FormatMacAddress(string value)
        {
            return value?.ToUpperInvariant();
        }

        /// <summary>
        /// Marks the edited value of the row invalid, with the text of what is wrong, or valid.
        /// </summary>
        public static void SetRowError(this BaseContainerValidateEditorEventArgs e, ValidationResult result)
        {
            e.Valid = result.IsValid;
            e.ErrorText = result.ErrorText;
        }

        private static ValidationResult Validate(string value, long max)
        {
            return long.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var number) && number <= max ? new ValidationResult() : new ValidationResult(ResManager.InvalidValue);
        }
    }
}
