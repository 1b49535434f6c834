// Stand-in for DevExpress XPO: a dictionary keyed by persistent objects, as delayed values read for a batch of
// objects are handed back.
using System.Collections.Generic;

namespace DevExpress.Xpo.Helpers
{
    public class ObjectDictionary<T> : Dictionary<object, T>
    {
    }
}
