/*
 * Describes a card reader element that holds only configuration: ReaderProperties filled from
 * JSON, and the fixed set of identification modes it advertises for access levels. It sends no
 * commands to a device. Settings come in through SetSettings and go back out through GetSettings.
 */
using System.Collections.Generic;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Elements
{
    internal sealed class ReaderElement : IElement,
                                                         IAccessLevelParticipator
    {
        public ReaderElement(string id, string name)
        {
            Id = id;
            Name = name;
            // The object is created here so SetSettings always has something to merge into.
            // PopulateObject keeps the current values for any keys missing from the JSON.
            Properties = new ReaderProperties();
        }

        public ReaderProperties Properties { get; set; }
        public IEnumerable<EIdentificationMode> AvailableIdentificationModes => AvailableModes;

        #region IElement Members

        public string Id { get; }
        public string Name { get; }

        public EType Type
        {
            get { return EType.Reader; }
        }

        public EStatus Status { get; set; }

        public void SetSettings(string settings)
        {
            JsonConvert.PopulateObject(settings, Properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(Properties);
        }

        public string GetServiceSettings()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// The list is static and shared by every reader. AvailableIdentificationModes exposes it
        /// as an IEnumerable of card, card-or-PIN and card-and-PIN.
        /// </summary>
        private static readonly List<EIdentificationMode> AvailableModes = new List<EIdentificationMode>
                                                                           {
                                                                               EIdentificationMode.Card,
                                                                               EIdentificationMode.CardOrPin,
                                                                               EIdentificationMode.CardAndPin
                                                                           };
    }
}
