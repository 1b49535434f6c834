using TallaRen.Timex.Common.Others;

namespace TallaRen.Timex.Common.Controls.EmpsChooser.FilterStrategy
{
    public static class FilterFactory
    {
        /// <summary>
        /// The filter of the service: every employee, no sources.
        /// </summary>
        public static BaseFilter CreateUnlimitedFilterWithoutSources(TimexUnitOfWork uow)
        {
            return new BaseFilter();
        }
    }
}
