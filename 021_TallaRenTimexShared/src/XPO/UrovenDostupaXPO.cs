using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An access level, shared by many employees.
    /// </summary>
    public sealed partial class UrovenDostupaXPO : XPObject
    {
        public UrovenDostupaXPO(Session session) : base(session) { }

        [Association("Employees-AccessLevels")]
        public XPCollection<EmployerXPO> Employees
        {
            get { return GetCollection<EmployerXPO>(nameof(Employees)); }
        }
    }
}
