using System.Collections.Generic;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.Snapshot.Common
{
    /// <summary>
    /// SDK objects are the same object when their Oids are equal.
    /// </summary>
    internal sealed class SdkComparer<T> : IEqualityComparer<T>
        where T : SdkObject
    {
        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y) || x != null && y != null && x.Oid == y.Oid;
        }

        public int GetHashCode(T obj)
        {
            return obj?.Oid?.GetHashCode() ?? 0;
        }
    }
}
