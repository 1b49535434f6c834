using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// One finger-vein template slot of an employee, by finger Index (0-9).
    /// </summary>
    public sealed class VeinTemplateXPO : XPObject
    {
        private int index;
        private EmployerXPO employer;

        public VeinTemplateXPO(Session session) : base(session) { }

        public int Index
        {
            get { return index; }
            set { SetPropertyValue(nameof(Index), ref index, value); }
        }

        [Association("EmployerXPO-VeinsTemplates")]
        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }
    }
}
