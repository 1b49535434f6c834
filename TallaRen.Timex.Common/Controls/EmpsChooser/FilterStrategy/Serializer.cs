using Newtonsoft.Json;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Common.Controls.EmpsChooser.FilterStrategy
{
    /// <summary>
    /// Turns a filter into the text that settings keep and back, as JSON of its criteria:
    /// {"EmployeesCriteria":"[Otdel.Name] = 'Sales'","AreasCriteria":"[Name] = 'Lab'"}.
    /// </summary>
    public sealed class Serializer
    {
        private readonly TimexUnitOfWork uow;

        /// <summary>
        /// The sources are those an event filter may name; the employee and area criteria use none.
        /// </summary>
        public Serializer(TimexUnitOfWork uow, SourcesCollection sources)
        {
            this.uow = uow;
        }

        /// <summary>
        /// A new filter of the unit of work holding the criteria of the text; no text gives a filter that
        /// selects nothing.
        /// </summary>
        public FilterControlXPO DeserializeFilterControl(string text)
        {
            var filter = new FilterControlXPO(this.uow);
            if (!string.IsNullOrEmpty(text))
            {
                var criteria = JsonConvert.DeserializeObject<Criteria>(text);
                filter.EmployeesCriteria = criteria.EmployeesCriteria;
                filter.AreasCriteria = criteria.AreasCriteria;
            }

            return filter;
        }

        public string SerializeFilterControl(FilterControlXPO filter)
        {
            return JsonConvert.SerializeObject(new Criteria { EmployeesCriteria = filter.EmployeesCriteria, AreasCriteria = filter.AreasCriteria });
        }

        private sealed class Criteria
        {
            public string EmployeesCriteria { get; set; }

            public string AreasCriteria { get; set; }
        }
    }
}
