using System.Linq;
using PluginHost;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using Xunit;

namespace Timex.Tests.SDK
{
    public class SelfWithChildrenTests
    {
        [Fact]
        public void GivesTheContainerThenEachSubtreeInOrder()
        {
            var root = Node("panel", Node("door 1", Node("reader 1"), Node("lock 1")), Node("door 2", Node("reader 2")));

            Assert.Equal(new[] { "panel", "door 1", "reader 1", "lock 1", "door 2", "reader 2" }, root.SelfWithChildren().Select(item => item.Name));
            Assert.Equal(new[] { "reader 2" }, root.Children[1].Children[0].SelfWithChildren().Select(item => item.Name));
        }

        private static ElementContainer Node(string name, params ElementContainer[] children)
        {
            var node = new ElementContainer { Name = name };
            node.Children.AddRange(children);
            return node;
        }
    }
}
