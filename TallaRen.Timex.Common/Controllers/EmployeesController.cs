using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Common.Controllers
{
    public sealed class EmployeesController : XpoController<EmployerXPO>
    {
        public EmployeesController(TimexUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// A new employee of the unit of work, in the collection.
        /// </summary>
        public EmployerXPO Create()
        {
            var employee = new EmployerXPO(this.UnitOfWork);
            this.Collection.Add(employee);
            return employee;
        }

        /// <summary>
        /// Gives the employee exactly these access levels: the others are taken away, the missing ones added.
        /// </summary>
        public void UpdateAccessLevels(EmployerXPO employee, IEnumerable<UrovenDostupaXPO> accessLevels)
        {
            var levels = accessLevels.ToList();
            employee.AccessLevels.Where(item => !levels.Contains(item)).ToList().ForEach(item => employee.AccessLevels.Remove(item));
            employee.AccessLevels.AddRange(levels.Where(item => !employee.AccessLevels.Contains(item)).ToList());
        }
    }
}
