/*
 * Records an employee's absence. Employer is the single-reference side of the Emp-Otsutstviya
 * link, and XPO keeps the employee's matching collection in step with it.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An absence of an employee.
    /// </summary>
    public sealed class OtsutstvieXPO : XPObject
    {
        private EmployerXPO employer;

        public OtsutstvieXPO(Session session) : base(session) { }

        [Association("Emp-Otsutstviya")]
        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }
    }
}
