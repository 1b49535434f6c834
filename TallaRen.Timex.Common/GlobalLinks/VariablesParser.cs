using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace TallaRen.Timex.Common.GlobalLinks
{
    /// <summary>
    /// Fills a rule's text with the values of a trigger's result: each %Path% (a field the trigger describes, as
    /// %Employee.Pin%) is replaced by the value at that path of the result's JSON, or by nothing when the result
    /// has none.
    /// </summary>
    public sealed class VariablesParser
    {
        private static readonly Regex Variable = new Regex("%([^%]+)%");

        private readonly JToken result;

        /// <summary>
        /// Throws when the result is not JSON.
        /// </summary>
        public VariablesParser(string resultData)
        {
            this.result = JToken.Parse(resultData);
        }

        public string Parse(string text)
        {
            return text == null
                ? null
                : Variable.Replace(text, match => (string) this.result.SelectToken(match.Groups[1].Value) ?? string.Empty);
        }
    }
}
