/*
 * Represents one reader under a device and holds the registration points that device events are
 * mapped to. When time-and-attendance mode is supported, it rebuilds those points from the
 * terminal's buttons. It offers only pass identification and keeps no settings of its own.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.SagemPlugin.Sdk;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.SagemPlugin.Sagem.Elements
{
    internal sealed class ReaderElement : IElement, IAccessLevelParticipator, IComposite
    {
        private List<RegistrationPoint> registrationsPoints;

        public ReaderElement(string id, string name, IEnumerable<IElementContainer> children)
        {
            Id = id;
            Name = name;
            registrationsPoints = children.Select(item => item.Element).OfType<RegistrationPoint>().ToList();
        }

        public IEnumerable<EIdentificationMode> AvailableIdentificationModes => new List<EIdentificationMode> { EIdentificationMode.Pass };

        public IEnumerable<IElement> GetChildren()
        {
            return registrationsPoints;
        }

        public string Id { get; }

        public string Name { get; }

        public EType Type => EType.Reader;

        public EStatus Status { get; set; }

        public void SetSettings(string settings) { }

        public string GetSettings()
        {
            return null;
        }

        public string GetServiceSettings() => null;

        public void ReadConfiguration(ISagemSdk sdk, bool taSupported)
        {
            if (taSupported) 
                registrationsPoints = sdk.GetTerminalButtons().Select(item => new RegistrationPoint(item.Item1.ToString(), item.Item2)).ToList();
            // Whatever happened above, at least one point with id "0" remains, so lookups by TAKey
            // have a fallback.
            if (registrationsPoints.IsEmpty()) registrationsPoints.Add(new RegistrationPoint("0", ResManager.RegistrationPoint));
        }
    }
}
