using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's face template slot, owned by the employee record.
    /// </summary>
    public sealed partial class FaceTemplateXPO : XPObject
    {
        private bool isFaceTemplate;

        public FaceTemplateXPO(Session session) : base(session) { }

        public bool IsFaceTemplate
        {
            get { return isFaceTemplate; }
            set { SetPropertyValue(nameof(IsFaceTemplate), ref isFaceTemplate, value); }
        }
    }
}
