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

        private readonly string resultData;

        public VariablesParser(string resultData)
        {
            this.resultData = resultData;
        }

        /// <summary>
        /// No text gives null; a result that is not JSON throws.
        /// </summary>
        public string Parse(string text)
        {
            if (text == null)
            {
                return null;
            }

            var result = JToken.Parse(this.resultData);
            return Variable.Replace(text, match => (string)result.SelectToken(match.Groups[1].Value) ?? string.Empty);
        }
    }
}
