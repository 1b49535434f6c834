using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    public sealed partial class FaceTemplateXPO
    {
        private string faceWablon;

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
