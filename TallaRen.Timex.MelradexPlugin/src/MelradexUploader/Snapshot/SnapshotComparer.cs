using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.Snapshot
{
    /// <summary>
    /// What differs between the snapshot last uploaded (none: an empty controller) and the new one.
    /// Records are matched by their key and compared by their JSON, so a record read back from the
    /// stored snapshot equals the one built again from the same data.
    /// </summary>
    internal sealed class SnapshotComparer
    {
        private readonly DataSnapshot oldSnapshot;
        private readonly DataSnapshot newSnapshot;

        public SnapshotComparer(DataSnapshot oldSnapshot, DataSnapshot newSnapshot)
        {
            this.oldSnapshot = oldSnapshot ?? new DataSnapshot();
            this.newSnapshot = newSnapshot;
        }

        /// <summary>
        /// The new records that the old snapshot lacks or holds otherwise.
        /// </summary>
        public List<T> GetChanged<T, TKey>(Func<T, TKey> key)
        {
            var old = oldSnapshot.Get<T>().GroupBy(key).ToDictionary(item => item.Key, item => JsonConvert.SerializeObject(item.Last()));
            return newSnapshot.Get<T>().Where(item => !old.TryGetValue(key(item), out var json) || json != JsonConvert.SerializeObject(item)).ToList();
        }

        /// <summary>
        /// The keys of the old records that the new snapshot has no record for.
        /// </summary>
        public List<TKey> GetRemoved<T, TKey>(Func<T, TKey> key)
        {
            return oldSnapshot.Get<T>().Select(key).Except(newSnapshot.Get<T>().Select(key)).ToList();
        }
    }
}
