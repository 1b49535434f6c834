using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's driver licence, owned by the employee record.
    /// </summary>
    public sealed class DriverLicenseXPO : XPObject
    {
        public DriverLicenseXPO(Session session) : base(session) { }
    }
}
