using DevExpress.Data.Filtering;

namespace TallaRen.Timex.Shared.Convertors
{
    public static partial class SharedStatic
    {
        /// <summary>
        /// The objects not deleted (XPO's deletion mark, GCRecord, not set).
        /// </summary>
        public static CriteriaOperator IsNotDeletedCriteria()
        {
            return CriteriaOperator.Parse("GCRecord is null");
        }
    }
}
