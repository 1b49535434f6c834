using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    public partial class PostXPO
    {
        private string comment;

        [Size(SizeAttribute.Unlimited)]
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
        }
    }
}
