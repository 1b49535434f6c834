using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's vehicle, owned by the employee record.
    /// </summary>
    public sealed class VehicleXPO : XPObject
    {
        public VehicleXPO(Session session) : base(session) { }
    }
}
