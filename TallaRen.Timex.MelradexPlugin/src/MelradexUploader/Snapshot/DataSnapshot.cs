using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.Snapshot
{
    /// <summary>
    /// The records the controller is to hold, a list per record type. The lists are typed, so the
    /// snapshot kept as JSON with array type names (TypeNameHandling.Arrays) reads back as it was.
    /// </summary>
    internal sealed class DataSnapshot
    {
        public List<IList> Items { get; set; } = new List<IList>();

        public void Add(object item)
        {
            var list = Items.FirstOrDefault(records => records.GetType().GetGenericArguments()[0] == item.GetType());
            if (list == null)
            {
                list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item.GetType()));
                Items.Add(list);
            }

            list.Add(item);
        }

        public void AddRange(IEnumerable<object> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public IEnumerable<T> Get<T>()
        {
            return Items.OfType<List<T>>().SelectMany(records => records);
        }
    }
}
