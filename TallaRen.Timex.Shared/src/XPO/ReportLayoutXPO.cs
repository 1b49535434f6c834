/*
 * Persistent named report layout whose layout bytes are a delayed member. FindByNameOrCreate gives
 * callers one lookup that either returns a stored layout or a new one with the requested name.
 */
using TallaRen.Timex.Shared.CommonClasses;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    [Log(true)]
    public class ReportLayoutXPO : XPObject
    {
        private string name;

        public ReportLayoutXPO(Session session) : base(session)
        {
        }

        [Delayed(true)]
        public byte[] Layout
        {
            get { return this.GetDelayedPropertyValue<byte[]>("Layout"); }
            set { this.SetDelayedPropertyValue("Layout", value); }
        }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue("Name", ref name, value); }
        }

        public static ReportLayoutXPO FindByNameOrCreate(Session session, string name)
        {
            // Matches on exact Name equality. When nothing matches, a new layout with that name is
            // created in the same session; it is not saved here.
            ReportLayoutXPO reportLayoutXPO = session.FindObject<ReportLayoutXPO>(new BinaryOperator("Name", name));
            if (reportLayoutXPO == null)
            {
                reportLayoutXPO = new ReportLayoutXPO(session) { Name = name };
            }
            return reportLayoutXPO;
        }
    }
}
