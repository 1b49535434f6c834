/*
 * Adapts a PullZKComposite element to the ITreeNode shape a tree list binds to: every property
 * reads through to the wrapped composite, and only Name writes back to it.
 */
using TallaRen.Timex.Common.Interfaces;
using TallaRen.Timex.PullZKPlugin.ConfigurationBuilder;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    internal sealed class PullZKSystemNode : ITreeNode
    {
        public PullZKSystemNode(PullZKComposite elementNode)
        {
            ElementContainer = elementNode;
        }

        public PullZKComposite ElementContainer { get; }

        public string TypeName
        {
            get { return ResManager.GetString(ElementContainer.Type.ToString()); }
        }

        public string ParentID
        {
            // A root element reports an empty ParentID, which SystemDragDropManager uses to keep
            // the root from being dragged.
            get { return ElementContainer.Parent == null ? string.Empty : ElementContainer.Parent.ElementId; }
        }

        public string ID
        {
            get { return ElementContainer.ElementId; }
        }

        public byte Address
        {
            // The address is fixed at 0 whatever element is wrapped.
            get { return 0; }
        }

        public string Name
        {
            get { return ElementContainer.Name; }
            set { ElementContainer.Name = value; }
        }

        public EType Type
        {
            get { return ElementContainer.Type; }
        }
    }
}
