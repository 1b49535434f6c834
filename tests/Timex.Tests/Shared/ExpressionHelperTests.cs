/*
 * Checks that ExpressionHelper.GetPropertyPath turns a member-access lambda into the dotted path
 * XPO criteria use, whether it reads one property or walks through references. It also checks that
 * such a path works inside a parsed criterion against the in-memory store, which the constructor
 * resets.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// Member paths from lambdas, as the criteria of the other parts are built from them.
    /// </summary>
    [Collection("DataStore")]
    public class ExpressionHelperTests
    {
        public ExpressionHelperTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void GivesTheDottedPathThatCriteriaFollow()
        {
            Assert.Equal("Pin", ExpressionHelper.GetPropertyPath<EmployerXPO>(item => item.Pin));
            Assert.Equal("Plugin.PluginInfo.PluginTypeIdentifier",
                ExpressionHelper.GetPropertyPath<ExternalSystemObjectXPO>(item => item.Plugin.PluginInfo.PluginTypeIdentifier));
            var path = ExpressionHelper.GetPropertyPath<EmployerXPO>(item => item.SagemProps.SecondFingerWablon);
            Assert.Equal("SagemProps.SecondFingerWablon", path);

            using (var uow = new UnitOfWork())
            {
                new EmployerXPO(uow) { Pin = 1 };
                // Only the second employee gets a template blob, so "is not null" on the built
                // path finds exactly that one, the employee with Pin 2.
                new EmployerXPO(uow) { Pin = 2 }.SagemProps.SecondFingerWablon = new byte[] { 1 };
                uow.CommitChanges();
                Assert.Equal(2, uow.FindObject<EmployerXPO>(CriteriaOperator.Parse($"{path} is not null")).Pin);
            }
        }
    }
}
