/*
 * A serializable list of holiday dates that inherits element-wise equality and hashing from
 * CustomList.
 */
namespace TallaRen.GalvoLor.Data {
    using System;
    using System.Collections.Generic;

    [Serializable]
    public sealed class Holidays : CustomList<DateTime> {
        public Holidays(IEnumerable<DateTime> collection)
            : base(collection) { }

        internal Holidays() { }
    }
}
