using System.Globalization;
using TallaRen.Timex.Shared.Resources;

namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// The product's texts in the current UI language (LocalCulture), by the names the code uses.
    /// </summary>
    public partial class ResManager
    {
        /// <summary>
        /// The text of that name, or null when there is none.
        /// </summary>
        public static string GetString(string name)
        {
            return Strings.ResourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }

        public static string No => GetString(nameof(No));

        public static string Yes => GetString(nameof(Yes));

        public static string PoleNeMojetBitPustim => GetString(nameof(PoleNeMojetBitPustim));

        public static string DublicateName => GetString(nameof(DublicateName));

        public static string CardNumberIsNotSupportedByZK => GetString(nameof(CardNumberIsNotSupportedByZK));

        public static string IdentifierIsNotSupportedByLegacyGuardTours => GetString(nameof(IdentifierIsNotSupportedByLegacyGuardTours));

        public static string InvalidDomainName => GetString(nameof(InvalidDomainName));

        public static string Korrektirovka => GetString(nameof(Korrektirovka));

        public static string Uvolen => GetString(nameof(Uvolen));

        public static string IstekSrokDeistviaKarti => GetString(nameof(IstekSrokDeistviaKarti));

        public static string SrokDeistviaKartiIstekaet => GetString(nameof(SrokDeistviaKartiIstekaet));

        public static string Number => GetString(nameof(Number));

        public static string PunktDostupa => GetString(nameof(PunktDostupa));

        public static string GuardTourDevice => GetString(nameof(GuardTourDevice));

        public static string Photo => GetString(nameof(Photo));

        public static string BadgeTextField => GetString(nameof(BadgeTextField));

        public static string Rectangle => GetString(nameof(Rectangle));

        public static string BadgeLine => GetString(nameof(BadgeLine));

        public static string BadgeLable => GetString(nameof(BadgeLable));

        public static string ConnectFailed => GetString(nameof(ConnectFailed));
    }
}
