using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Plugins
{
    /// <summary>
    /// A plugin assembly known to the product.
    /// </summary>
    public sealed class TimexPluginXPO : XPObject
    {
        public TimexPluginXPO(Session session) : base(session) { }
    }
}
