using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.Common.Others
{
    public static class TimexUnitOfWorkExtensions
    {
        /// <summary>
        /// The objects whose property holds one of the values and that meet the criteria, when one is
        /// given.
        /// </summary>
        public static List<T> InOperator<T, TValue>(this TimexUnitOfWork uow, string propertyName, List<TValue> values, CriteriaOperator criteria)
        {
            return new XPCollection<T>(uow, CriteriaOperator.And(new InOperator(propertyName, values), criteria)).ToList();
        }
    }
}
