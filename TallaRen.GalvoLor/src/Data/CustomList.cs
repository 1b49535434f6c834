/*
 * A serializable list that compares and hashes by its elements in order, not by reference.
 */
namespace TallaRen.GalvoLor.Data {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Serializable]
    public class CustomList<T> : List<T> {
        internal CustomList(IEnumerable<T> collection)
            : base(collection) { }

        public CustomList() { }

        /// <summary>
        /// Folds hashes from seed 0 as acc * 397 ^ hash, with the multiply applied first, so
        /// element order changes the result.
        /// </summary>
        public override int GetHashCode() =>
            this.Aggregate(0, (first, second) => first.GetHashCode() * 397 ^ second.GetHashCode());

        public override bool Equals(object obj) => obj is List<T> list && this.SequenceEqual(list);
    }
}
