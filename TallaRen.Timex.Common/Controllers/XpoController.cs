using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.Timex.Common.Others;

namespace TallaRen.Timex.Common.Controllers
{
    /// <summary>
    /// The objects of one persistent class that a unit of work keeps at hand: the collection of those not
    /// deleted, read when first asked for, and kept in step with the changes notified by their Oids.
    /// </summary>
    public class XpoController<T>
        where T : XPObject
    {
        private XPCollection<T> collection;

        public XpoController(TimexUnitOfWork unitOfWork)
        {
            this.UnitOfWork = unitOfWork;
        }

        protected TimexUnitOfWork UnitOfWork { get; }

        public XPCollection<T> Collection => this.collection ?? (this.collection = new XPCollection<T>(this.UnitOfWork));

        /// <summary>
        /// Reads the objects with these Oids again: a changed one gets its stored state, a new one joins the
        /// collection and a deleted one leaves it.
        /// </summary>
        public void ReloadOrAdd(List<int> ids)
        {
            var changed = this.UnitOfWork.GetByIds<T>(ids);
            foreach (var item in changed)
            {
                if (item.IsDeleted)
                {
                    this.Collection.Remove(item);
                }
                else if (!this.Collection.Contains(item))
                {
                    this.Collection.Add(item);
                }
            }
        }
    }
}
