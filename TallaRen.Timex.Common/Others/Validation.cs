using System.Globalization;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// The outcome of checking a value an editor holds: valid, or the text that says what is wrong.
    /// </summary>
    public sealed class ValidationResult
    {
        public ValidationResult()
        {
        }

        public ValidationResult(string errorText)
        {
            this.ErrorText = errorText;
        }

        public string ErrorText { get; }

        public bool IsValid => this.ErrorText == null;
    }

    /// <summary>
    /// Checks of the network settings the editors of the product take.
    /// </summary>
    public static class CommonValidationFunctions
    {
        /// <summary>
        /// An IP address or a host name.
        /// </summary>
        public static ValidationResult ValidateIpAddress(string value)
        {
            return !string.IsNullOrEmpty(value) && DnsResolver.IsValidHostName(value) ? new ValidationResult() : new ValidationResult(string.Format(ResManager.InvalidDomainName, ResManager.IP));
        }

        /// <summary>
        /// A TCP port, 1 to 65535.
        /// </summary>
        public static ValidationResult ValidatePort(string value)
        {
            return ushort.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var port) && port > 0 ? new ValidationResult() : new ValidationResult(ResManager.InvalidPort);
        }
    }
}
