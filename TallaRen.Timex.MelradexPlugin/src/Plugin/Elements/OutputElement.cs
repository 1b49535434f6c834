/*
 * Drives one relay output on the IGalvoLor device and keeps the relay number and default impulse
 * length in OutputProperties, which is filled from JSON. TurnOnOutput and TurnOffOutput send
 * steady on and off commands, and Impulse sends a timed pulse. Each command targets the relay
 * number from the current settings.
 */
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Elements
{
    internal sealed class OutputElement : IElement,
                                                       IImpulse,
                                                       IActivateOutputs
    {
        private readonly IGalvoLor sdk;
        /// <summary>
        /// SetSettings merges into this instance and every relay command reads from it, so the
        /// target relay always follows the latest settings. Keys absent from the JSON keep their
        /// previous values.
        /// </summary>
        private readonly OutputProperties properties = new OutputProperties();

        public OutputElement(string id, string name, IGalvoLor galvoLor)
        {
            Id = id;
            Name = name;
            sdk = galvoLor;
        }

        #region IActivateOutputs Members

        public void TurnOnOutput(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            // Active switches the output on and Deactive switches it off; the zero time means no timed
            // return.
            sdk.ChangeRelayState(properties.Number, ERelayCommand.Active, 0);
        }

        public void TurnOffOutput(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            sdk.ChangeRelayState(properties.Number, ERelayCommand.Deactive, 0);
        }

        #endregion

        #region IElement Members

        public string Id { get; }
        public string Name { get; }

        public EType Type
        {
            get { return EType.Output; }
        }

        public EStatus Status { get; set; }

        public void SetSettings(string settings)
        {
            JsonConvert.PopulateObject(settings, properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(properties);
        }

        public string GetServiceSettings()
        {
            // An output has no service settings, so null is returned.
            return null;
        }
        #endregion

        #region IImpulse Members

        public void Impulse(IElementContainer elementContainer, int? duration, ILifetimeInfo lifetimeInfo)
        {
            // An explicit duration wins, including zero. Only a null duration falls back to
            // ImpulseDuration from the settings. The chosen value goes through
            // ConvertToMelradexTime before it reaches the device.
            sdk.ChangeRelayState(properties.Number, ERelayCommand.Impulse, Common.Common.ConvertToMelradexTime(duration ?? properties.ImpulseDuration));
        }
        #endregion
    }
}
