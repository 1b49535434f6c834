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
        private string template;

        public VeinTemplateXPO(Session session) : base(session) { }

        public int Index
        {
            get { return index; }
            set { SetPropertyValue(nameof(Index), ref index, value); }
        }

        /// <summary>
        /// The template read from a vein reader, as its text; empty while the finger has none.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string Template
        {
            get { return template; }
            set { SetPropertyValue(nameof(Template), ref template, value); }
        }

        [Association("EmployerXPO-VeinsTemplates")]
        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }
    }
}
