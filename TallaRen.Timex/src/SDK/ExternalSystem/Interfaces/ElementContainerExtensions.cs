using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.SDK.ExternalSystem.Interfaces
{
    public static class ElementContainerExtensions
    {
        /// <summary>
        /// The container and all its descendants, parents before their children, depth first.
        /// </summary>
        public static IEnumerable<IElementContainer> SelfWithChildren(this IElementContainer container)
        {
            return new[] { container }.Concat(container.Children.SelectMany(child => child.SelfWithChildren()));
        }
    }
}
