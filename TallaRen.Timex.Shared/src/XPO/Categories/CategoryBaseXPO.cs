/*
 * A persistent category whose Employees collection XPO builds from the association below.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Categories
{
    /// <summary>
    /// A category that groups employees.
    /// </summary>
    public sealed class CategoryBaseXPO : XPObject
    {
        public CategoryBaseXPO(Session session) : base(session) { }

        /// <summary>
        /// XPO pairs this collection with the member carrying the same association name, so the
        /// string must match on both sides.
        /// </summary>
        [Association("CategoriesBase-Employees")]
        public XPCollection<EmployerXPO> Employees
        {
            get { return GetCollection<EmployerXPO>(nameof(Employees)); }
        }
    }
}
