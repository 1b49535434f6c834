using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A badge print layout; the one marked default is given to new employees.
    /// </summary>
    public sealed class BadgeLayoutXPO : XPObject
    {
        private bool isDefault;

        public BadgeLayoutXPO(Session session) : base(session) { }

        public bool IsDefault
        {
            get { return isDefault; }
            set { SetPropertyValue(nameof(IsDefault), ref isDefault, value); }
        }
    }
}
