/*
 * Represents a reader child whose settings are stored as ReaderProperties through JSON merging and
 * serialization. As an access level participator, it reports its identification modes to the host.
 * It issues no device commands, and GetServiceSettings returns null.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    internal sealed partial class ReaderElement : IElement, IAccessLevelParticipator
    {
        private readonly PullZKPlugin.Plugin.Properties.ReaderProperties properties = new PullZKPlugin.Plugin.Properties.ReaderProperties();

        public ReaderElement(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public IEnumerable<EIdentificationMode> AvailableIdentificationModes
        {
            // Built from the stored IdentificationMode on every read, so it follows the latest
            // SetSettings. ToIEnumerable turns the single value into a sequence whose items are
            // cast to EIdentificationMode.
            get { return this.properties.IdentificationMode.ToIEnumerable().Cast<EIdentificationMode>(); }
        }

        public string Id
        {
            get;
        }

        public string Name
        {
            get;
        }

        public EType Type
        {
            get
            {
                return EType.Reader;
            }
        }

        public EStatus Status { get; set; }

        public void SetSettings(string settings)
        {
            // Merges rather than replaces, so a partial JSON keeps the other reader settings
            // unchanged.
            JsonConvert.PopulateObject(settings, this.properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.properties);
        }

        public string GetServiceSettings()
        {
            return null;
        }
    }
}
