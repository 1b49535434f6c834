using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPOExt
{
    public static class XPOExtensions
    {
        /// <summary>
        /// The same change, reported by the object as a change of its property.
        /// </summary>
        public static ObjectChangeEventArgs CreateChangeEventArgs(this XPBaseObject item, string propertyName, ObjectChangeEventArgs source)
        {
            return new ObjectChangeEventArgs(item.Session, item, source.Reason, propertyName, source.OldValue, source.NewValue);
        }
    }
}
