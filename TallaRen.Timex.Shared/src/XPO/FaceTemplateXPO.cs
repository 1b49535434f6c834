using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's face template slot, owned by the employee record.
    /// </summary>
    public sealed class FaceTemplateXPO : XPObject
    {
        private string faceWablon;
        private bool isFaceTemplate;

        public FaceTemplateXPO(Session session) : base(session) { }

        public bool IsFaceTemplate
        {
            get { return isFaceTemplate; }
            set { SetPropertyValue(nameof(IsFaceTemplate), ref isFaceTemplate, value); }
        }

        /// <summary>
        /// The template (base64) that face terminals are given.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string FaceWablon
        {
            get { return faceWablon; }
            set { SetPropertyValue(nameof(FaceWablon), ref faceWablon, value); }
        }
    }
}
