/*
 * Exit button element with no device behind it; it passes null to the base and carries only id and
 * name.
 */
using System;
using TallaRen.Timex.Common;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using Newtonsoft.Json;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    internal sealed partial class ExitButtonElement : T3KElement
    {
        public ExitButtonElement(Guid id, string name = null) : base(null, id, name) { }
    }
}
