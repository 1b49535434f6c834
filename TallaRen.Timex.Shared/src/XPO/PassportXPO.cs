using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's passport, owned by the employee record.
    /// </summary>
    public sealed class PassportXPO : XPObject
    {
        public PassportXPO(Session session) : base(session) { }
    }
}
