using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.Timex.Common.Controllers;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.Source.Operator;

namespace TallaRen.Timex.Common.Others
{
    public partial class TimexUnitOfWork
    {
        public XpoController<TimexOperator2XPO> ControllerOperators => this.Controller<TimexOperator2XPO>();

        /// <summary>
        /// The database's encrypted id (DatabaseVersionXPO), or null when it has none.
        /// </summary>
        public string GetDatabaseId()
        {
            return this.FindObject<DatabaseVersionXPO>(null)?.DatabaseId;
        }

        /// <summary>
        /// The stored event type of that ID, or null.
        /// </summary>
        public EventTypeXPO GetEventTypeByID(string id)
        {
            return this.FindObject<EventTypeXPO>(PersistentCriteriaEvaluationBehavior.InTransaction, new BinaryOperator(nameof(EventTypeXPO.ID), id));
        }
    }
}
