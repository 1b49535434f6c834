/*
 * Persists the registration of an external system plugin: a type identifier, a name, a group, and
 * two obsolete members, an assembly reference and a type. Each setter returns early when the new
 * value equals the current one. Otherwise it calls SetPropertyValue, so assigning an unchanged
 * value raises no change notification.
 */
using System;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.XPO.Plugins;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    [CheckForSave]
    public sealed class ExternalSystemPluginInfoXPO : TimexXPObject
    {
        private TimexPluginXPO assembly;
        private EGroup externalSystemGroup;
        private string name;
        private Guid pluginTypeIdentifier;
        private EType type;


        public ExternalSystemPluginInfoXPO(Session session)
            : base(session)
        {
        }

        public Guid PluginTypeIdentifier
        {
            get => pluginTypeIdentifier;
            set
            {
                // Guid equality compares by value, so reassigning the same identifier writes
                // nothing.
                if (pluginTypeIdentifier == value)
                    return;
                SetPropertyValue(@"PluginTypeIdentifier", ref pluginTypeIdentifier, value);
            }
        }

        /// <summary>
        /// Still stored and settable; code that uses it only gets a compiler warning.
        /// </summary>
        [Obsolete]
        public TimexPluginXPO Assembly
        {
            get => assembly;
            set
            {
                // This compares object references, so only the very same instance skips the write.
                if (assembly == value)
                    return;
                SetPropertyValue(@"Assembly", ref assembly, value);
            }
        }

        [DXDisplayName(typeof(ExternalSystemPluginInfoXPO), @"Timex", @"Name")]
        public string Name
        {
            get => name;
            set
            {
                // Compares by reference, so an equal string in a new instance is still written.
                if (ReferenceEquals(name, value))
                    return;
                SetPropertyValue(@"Name", ref name, value);
            }
        }

        /// <summary>
        /// Marked obsolete like Assembly, yet it keeps the same early return and persisted write.
        /// </summary>
        [Obsolete]
        [DXDisplayName(typeof(ExternalSystemPluginInfoXPO), @"Timex", @"Type")]
        public EType Type
        {
            get => type;
            set
            {
                if (type == value)
                    return;
                SetPropertyValue(@"Type", ref type, value);
            }
        }

        [DXDisplayName(typeof(ExternalSystemPluginInfoXPO), @"Timex", @"SystemsGroup")]
        public EGroup ExternalSystemGroup
        {
            get => externalSystemGroup;
            set
            {
                if (externalSystemGroup == value)
                    return;
                // Using nameof keeps the notified name in step with a rename, which the string
                // literals above do not.
                SetPropertyValue(nameof(ExternalSystemGroup), ref externalSystemGroup, value);
            }
        }
    }
}
