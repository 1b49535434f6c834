// Stand-in for DevExpress.Data: the display name attribute of the model and its editors. The product's names were
// looked up in its resource files; here the resource name itself is the display name.
using System;

namespace System.ComponentModel
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DXDisplayNameAttribute : DisplayNameAttribute
    {
        public DXDisplayNameAttribute(Type resourceFinder, string resourceName)
            : this(resourceFinder, null, resourceName)
        {
        }

        public DXDisplayNameAttribute(Type resourceFinder, string resourceFileName, string resourceName)
            : this(resourceFinder, resourceFileName, resourceName, null)
        {
        }

        public DXDisplayNameAttribute(Type resourceFinder, string resourceFileName, string resourceName, string defaultDisplayName)
            : base(defaultDisplayName ?? resourceName)
        {
            ResourceFinder = resourceFinder;
            ResourceFileName = resourceFileName;
            ResourceName = resourceName;
        }

        public Type ResourceFinder { get; }

        public string ResourceFileName { get; }

        public string ResourceName { get; }
    }
}
