/*
 * Reads an element's number by deserializing its JSON settings as PullZKChildrenProperties and
 * returning the Number field.
 */
using Newtonsoft.Json;

using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.PullZKPlugin.CommonClasses
{
    internal static class Extension
    {
        public static int GetNumber(this IElementContainer element)
        {
            return JsonConvert.DeserializeObject<PullZKChildrenProperties>(element.Settings).Number;
        }
    }
}
