/*
 * Leaf element for one registration point under a reader, created by ReaderElement from a terminal
 * button number or "0"; its type is fixed to RegPoint and it keeps no settings.
 */
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SagemPlugin.Sagem.Elements
{
    internal sealed class RegistrationPoint : IElement
    {
        public RegistrationPoint(string elementId, string name)
        {
            Id = elementId;
            Name = name;
            Type = EType.RegPoint;
        }

        public string Id { get; }

        public string Name { get; }

        public EType Type { get; }

        public EStatus Status { get; set; }

        public void SetSettings(string settings) { }

        public string GetSettings()
        {
            return null;
        }

        public string GetServiceSettings() => null;
    }
}
