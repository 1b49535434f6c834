using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.LenelPlugin.Lenel.Managers
{
    /// <summary>
    /// The companies of the employees: the values of the company column of UDFEMP, or the rows of the
    /// company table it refers to.
    /// </summary>
    internal sealed class CompaniesManager : CommonManager
    {
        public CompaniesManager(TimexUnitOfWork unitOfWork, LinqReader lenelReader, string systemId)
            : base(unitOfWork, lenelReader, systemId)
        {
        }

        protected override int CalcLenelObjectsCount() => LenelReader.GetCompaniesCount();

        public CompanyXPO Find(int id) => Uow.FindObject<CompanyXPO>(PersistentCriteriaEvaluationBehavior.InTransaction,
            CriteriaOperator.And(new BinaryOperator(nameof(CompanyXPO.ExternalSystemID), SystemId), new BinaryOperator(nameof(CompanyXPO.IntegrationID), id.ToString())));

        /// <summary>
        /// The companies with these ids (null: all).
        /// </summary>
        public IEnumerable<CompanyL> GetCompaniesForUpdate(List<string> ids = null)
            => ids != null && !ids.Any() ? Enumerable.Empty<CompanyL>() : LenelReader.GetCompanies(ids);

        public void Import(IEnumerable<CompanyL> companies)
        {
            foreach (var company in companies.GroupBy(item => item.ID).Select(item => item.First()))
            {
                var companyXpo = Find(company.ID) ?? new CompanyXPO(Uow) { ExternalSystemID = SystemId, IntegrationID = company.ID.ToString() };
                companyXpo.Name = company.Name;
            }

            Uow.CommitChangesWithConstraint();
        }
    }
}
