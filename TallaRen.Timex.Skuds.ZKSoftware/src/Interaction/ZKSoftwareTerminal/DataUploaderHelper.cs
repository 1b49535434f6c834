using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal
{
    /// <summary>
    /// What the upload sends: items with the change each one makes on the terminal.
    /// </summary>
    internal static class DataUploaderHelper
    {
        public enum UploadActionType
        {
            Remove,
            Update,
            Add
        }

        /// <summary>
        /// One thing kept on a terminal, under a key; two items are the same when they serialize
        /// the same, so a member that is not serialized (a template beside its hash) is not
        /// compared.
        /// </summary>
        public abstract class Item
        {
            [JsonIgnore]
            public abstract string Key { get; }

            [JsonIgnore]
            public UploadActionType ActionType { get; set; }
        }

        public sealed class FingerPrint : Item
        {
            public int Pin { get; set; }

            public int Index { get; set; }

            public string Hash { get; set; }

            [JsonIgnore]
            public string Template { get; set; }

            public override string Key
            {
                get { return Pin + "." + Index; }
            }
        }

        /// <summary>
        /// The changes that turn what the terminal holds into what is wanted: items it alone
        /// holds are removed, items that differ updated and new ones added.
        /// </summary>
        public static List<T> GetChanges<T>(IDictionary<string, T> onTerminal, IEnumerable<T> wanted) where T : Item
        {
            var wantedByKey = wanted.ToDictionary(item => item.Key);
            var changes = onTerminal.Values.Where(item => !wantedByKey.ContainsKey(item.Key))
                .Select(item => Marked(item, UploadActionType.Remove)).ToList();
            foreach (var item in wantedByKey.Values)
            {
                T held;
                if (!onTerminal.TryGetValue(item.Key, out held))
                {
                    changes.Add(Marked(item, UploadActionType.Add));
                }
                else if (JsonConvert.SerializeObject(held) != JsonConvert.SerializeObject(item))
                {
                    changes.Add(Marked(item, UploadActionType.Update));
                }
            }

            return changes;
        }

        /// <summary>
        /// Writes the changes into what the terminal holds: removed items leave, the others are
        /// set.
        /// </summary>
        public static void Apply<T>(IDictionary<string, T> onTerminal, IEnumerable<T> changes) where T : Item
        {
            foreach (var item in changes)
            {
                if (item.ActionType == UploadActionType.Remove)
                {
                    onTerminal.Remove(item.Key);
                }
                else
                {
                    onTerminal[item.Key] = item;
                }
            }
        }

        private static T Marked<T>(T item, UploadActionType actionType) where T : Item
        {
            item.ActionType = actionType;
            return item;
        }
    }
}
