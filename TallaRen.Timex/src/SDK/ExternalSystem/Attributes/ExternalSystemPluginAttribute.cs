using System;

namespace TallaRen.Timex.SDK.ExternalSystem.Attributes
{
    /// <summary>
    /// Names a plugin class to the host: its display name, the kind of system it connects and
    /// the id that stored systems keep to find their plugin again.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ExternalSystemPluginAttribute : Attribute
    {
        public ExternalSystemPluginAttribute(string name, EGroup group, string id)
        {
            this.Name = name;
            this.Group = group;
            this.Id = new Guid(id);
        }

        public string Name { get; }

        public EGroup Group { get; }

        public Guid Id { get; }
    }
}
