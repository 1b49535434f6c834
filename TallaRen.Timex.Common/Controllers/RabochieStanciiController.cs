using System;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Common.Controllers
{
    public sealed class RabochieStanciiController : XpoController<RabochayaStanciyaXPO>
    {
        public RabochieStanciiController(TimexUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The workstation of this computer, or null when it is not registered.
        /// </summary>
        public RabochayaStanciyaXPO CurrentStation =>
            this.Collection.FirstOrDefault(item => string.Equals(item.ComputerName, Environment.MachineName, StringComparison.OrdinalIgnoreCase));
    }
}
