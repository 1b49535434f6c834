using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace TallaRen.Timex.Shared.XPO
{
    public static class XPCollectionExtensions
    {
        /// <summary>
        /// An object removed from an owned ([Aggregated]) collection is deleted, not only
        /// unlinked.
        /// </summary>
        public static XPCollection<T> SetDeleteObjectOnRemoveIfNeeded<T>(this XPCollection<T> collection, XPMemberInfo property)
        {
            collection.DeleteObjectOnRemove = property.IsAggregated;
            return collection;
        }
    }
}
