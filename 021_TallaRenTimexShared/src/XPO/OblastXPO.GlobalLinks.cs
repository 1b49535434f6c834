using System.Drawing;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    public partial class OblastXPO
    {
        private string comment;
        private Color cvet;

        [Size(SizeAttribute.Unlimited)]
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
        }

        /// <summary>
        /// The colour the area is drawn in.
        /// </summary>
        public Color Cvet
        {
            get { return cvet; }
            set { SetPropertyValue(nameof(Cvet), ref cvet, value); }
        }
    }
}
