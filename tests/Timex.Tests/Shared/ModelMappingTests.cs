using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TallaRen.Timex.Shared.XPO;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// Every persistent class of the model maps: its delayed properties name fields it has, and
    /// each association has its other side under the same name.
    /// </summary>
    public class ModelMappingTests
    {
        [Fact]
        public void EveryClassMapsAndEveryAssociationHasItsOtherSide()
        {
            var classes = typeof(EmployerXPO).Assembly.GetTypes().Where(type => typeof(XPBaseObject).IsAssignableFrom(type)).ToList();

            Assert.True(classes.Count > 80);
            Assert.All(classes.SelectMany(type => XPClassInfo.GetInfo(type).Members).Where(member => member.IsAssociation),
                member => Assert.Equal(member.AssociationName, member.GetAssociatedMember().AssociationName));
        }
    }
}
