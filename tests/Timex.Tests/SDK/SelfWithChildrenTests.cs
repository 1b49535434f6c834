/*
 * Checks that SelfWithChildren walks a container tree depth-first in pre-order: the container
 * itself comes first, then each child's whole subtree before the next child, and a leaf yields
 * only itself. The private Node implements IElementContainer with its name serving as Id and
 * ElementId, and fixed values for everything else.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using Xunit;

namespace Timex.Tests.SDK
{
    public class SelfWithChildrenTests
    {
        [Fact]
        public void GivesTheContainerThenEachSubtreeInOrder()
        {
            var root = new Node("panel", new Node("door 1", new Node("reader 1"), new Node("lock 1")), new Node("door 2", new Node("reader 2")));

            Assert.Equal(new[] { "panel", "door 1", "reader 1", "lock 1", "door 2", "reader 2" }, root.SelfWithChildren().Select(item => item.Name));
            // The root's last child is "door 2", and its single child "reader 2" has no children,
            // so that walk has one item.
            Assert.Equal(new[] { "reader 2" }, root.Children.Last().Children.Single().SelfWithChildren().Select(item => item.Name));
        }

        private sealed class Node : IElementContainer
        {
            public Node(string name, params Node[] children)
            {
                this.Name = name;
                this.Children = children;
            }

            public string Id => this.Name;

            public string ElementId => this.Name;

            public string Name { get; }

            public EType Type => EType.Device;

            public IElement Element { get; set; }

            public string Settings => null;

            public string ServiceSettings => null;

            public ESynchronizationStatus SynchronizationStatus => ESynchronizationStatus.Synchronized;

            public IEnumerable<IElementContainer> Children { get; }
        }
    }
}
