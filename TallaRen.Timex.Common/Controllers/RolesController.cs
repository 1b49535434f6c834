using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Common.Controllers
{
    /// <summary>
    /// The roles of the product's operators.
    /// </summary>
    public sealed class RolesController : XpoController<RoleXPO>
    {
        public RolesController(TimexUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The role the database is created with: the administrators' (the first role marked IsAdminRole), or
        /// null when there is none.
        /// </summary>
        public RoleXPO GetDefaultValue()
        {
            return this.Collection.Where(item => item.IsAdminRole).OrderBy(item => item.Oid).FirstOrDefault();
        }
    }
}
