using System;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;

namespace TallaRen.Timex.Common.SDK_Helpers
{
    /// <summary>
    /// Helpers of the plugins that import events of another system.
    /// </summary>
    public static class ImportEvents
    {
        /// <summary>
        /// Deletes the events of the class that the system of the key imported at or after the time (UTC),
        /// and commits.
        /// </summary>
        public static void DeleteEvents<T>(TimexUnitOfWork unitOfWork, IntegrationKeyXPO integrationKey, DateTime fromUtc)
            where T : Event1XPO
        {
            var criteria = CriteriaOperator.And(new BinaryOperator(nameof(Event1XPO.IntegrationKey), integrationKey),
                new BinaryOperator("TimeUTC", fromUtc, BinaryOperatorType.GreaterOrEqual));
            new XPCollection<T>(unitOfWork, criteria).ToList().ForEach(item => item.Delete());
            unitOfWork.CommitChangesWithConstraint();
        }
    }
}
