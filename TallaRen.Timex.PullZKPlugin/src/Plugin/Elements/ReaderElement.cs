/*
 * Reader element with no device behind it; it passes null to the base as device and carries only
 * its id and name.
 */
using System;
using TallaRen.Timex.Common;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Fields;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using Newtonsoft.Json;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Elements
{
    internal sealed partial class ReaderElement : T3KElement
    {
        public ReaderElement(Guid id, string name = null) : base(null, id, name) { }
    }
}
