using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// Base of the product's persistent classes that have no other base of their own.
    /// </summary>
    [NonPersistent]
    public abstract class TimexXPObject : XPObject
    {
        protected TimexXPObject(Session session) : base(session) { }
    }
}
