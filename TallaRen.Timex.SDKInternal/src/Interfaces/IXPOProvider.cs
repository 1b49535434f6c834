/*
 * Contract for loading XPObject-derived objects through a TimexUnitOfWork, either those matching a
 * criteria with top and skip counts or those with the given string ids.
 */
using System.Collections.Generic;
using TallaRen.Timex.Common.Others;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.SDKInternal.Interfaces
{
    internal interface IXPOProvider
    {
        IEnumerable<T> GetObjectsWithRestriction<T>(TimexUnitOfWork uow, int topReturnedObjects, int skipReturnedObjects, CriteriaOperator criteria) 
            where T: XPObject;
        IEnumerable<T> GetObjectsWithRestrictionByIds<T>(TimexUnitOfWork uow, IEnumerable<string> ids) where T: XPObject;
    }
}
