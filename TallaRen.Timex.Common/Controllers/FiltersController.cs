using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.Timex.Common.Controls.EmpsChooser.FilterStrategy;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Common.Controllers
{
    /// <summary>
    /// The saved filters, and what a filter selects from the store.
    /// </summary>
    public sealed class FiltersController : XpoController<FilterControlXPO>
    {
        public FiltersController(TimexUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The Oids of the employees, not deleted, that the filter selects within what the base filter allows.
        /// </summary>
        public IEnumerable<int> GetEmployeeIds(FilterControlXPO filter, BaseFilter baseFilter)
        {
            return this.GetEmployees(filter, baseFilter).Select(item => item.Oid).ToList();
        }

        public IEnumerable<EmployerXPO> GetEmployees(FilterControlXPO filter, BaseFilter baseFilter)
        {
            return this.Select<EmployerXPO>(filter?.EmployeesCriteria);
        }

        /// <summary>
        /// The areas, not deleted, that the filter selects.
        /// </summary>
        public List<OblastXPO> GetAreas(FilterControlXPO filter)
        {
            return this.Select<OblastXPO>(filter?.AreasCriteria);
        }

        private List<T> Select<T>(string criteria)
        {
            return string.IsNullOrWhiteSpace(criteria)
                ? new List<T>()
                : new XPCollection<T>(this.UnitOfWork, CriteriaOperator.Parse(criteria)).ToList();
        }
    }
}
