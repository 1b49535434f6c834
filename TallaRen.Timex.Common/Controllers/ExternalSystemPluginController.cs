using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Common.Controllers
{
    /// <summary>
    /// The connected external systems (one ExternalSystemPluginXPO each).
    /// </summary>
    public sealed class ExternalSystemPluginController : XpoController<ExternalSystemPluginXPO>
    {
        public ExternalSystemPluginController(TimexUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
