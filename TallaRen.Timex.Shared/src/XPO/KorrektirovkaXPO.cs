using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A worktime adjustment of an employee, owned by the employee record.
    /// </summary>
    public sealed class KorrektirovkaXPO : XPObject
    {
        private EmployerXPO employer;

        public KorrektirovkaXPO(Session session) : base(session) { }

        [Association("Emp-Korrektirovki")]
        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }
    }
}
