using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents
{
    public abstract partial class AccessControlEvent1XPO
    {
        private AuthType ident;
        private bool isTimeValid;

        /// <summary>
        /// How the person identified.
        /// </summary>
        public AuthType Ident
        {
            get { return ident; }
            set { SetPropertyValue(nameof(Ident), ref ident, value); }
        }

        /// <summary>
        /// Whether the time comes from a clock the source keeps right.
        /// </summary>
        public bool IsTimeValid
        {
            get { return isTimeValid; }
            set { SetPropertyValue(nameof(IsTimeValid), ref isTimeValid, value); }
        }
    }

    /// <summary>
    /// The means a person identified with at an access point.
    /// </summary>
    public enum AuthType
    {
        TimexPass,
        TimexFingerprint
    }
}
