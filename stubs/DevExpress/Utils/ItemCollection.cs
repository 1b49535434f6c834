// Stand-in for DevExpress.Utils: the base of the collections that the designer fills with AddRange.
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
    public class ItemCollection<T> : Collection<T>
    {
        public void AddRange(T[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }
}
