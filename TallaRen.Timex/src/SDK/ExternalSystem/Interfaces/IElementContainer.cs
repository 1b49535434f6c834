using System.Collections.Generic;

namespace TallaRen.Timex.SDK.ExternalSystem.Interfaces
{
    /// <summary>
    /// The host's record of one element: what the database holds for it, its place in the tree,
    /// and the plugin object that FillElements puts into Element.
    /// </summary>
    public interface IElementContainer
    {
        /// <summary>
        /// The host's id of the record.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// The plugin's id of the element, as IElement.Id gives it.
        /// </summary>
        string ElementId { get; }

        string Name { get; }

        EType Type { get; }

        IElement Element { get; set; }

        string Settings { get; }

        string ServiceSettings { get; }

        ESynchronizationStatus SynchronizationStatus { get; }

        IEnumerable<IElementContainer> Children { get; }
    }
}
