using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Interfaces;
using TallaRen.Timex.MelradexPlugin.Common;
using TallaRen.Timex.MelradexPlugin.ConfigurationBuilder;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    /// <summary>
    /// A row of the device tree: the element of the configuration it shows, read live. The address is
    /// the element's number, which only the elements that take a relay, input or reader number have.
    /// </summary>
    internal sealed class MelradexSystemNode : ITreeNode
    {
        public MelradexSystemNode(MelradexComposite elementNode)
        {
            ElementContainer = elementNode;
        }

        public MelradexComposite ElementContainer { get; }

        public string TypeName => ResManager.GetString(ElementContainer.Type.ToString());

        public string ParentID => ElementContainer.Parent == null ? string.Empty : ElementContainer.Parent.ElementId;

        public string ID => ElementContainer.ElementId;

        public byte Address
        {
            get { return ElementContainer.ElementNumber; }
            set { ElementContainer.ElementNumber = value; }
        }

        public bool IsEditable => ElementContainer.Type.TranslateToMelradexType().IsAny(EType.MelradexInput, EType.MelradexOutput, EType.MelradexReader);

        public string Name
        {
            get { return ElementContainer.Name; }
            set { ElementContainer.Name = value; }
        }

        public EType Type => ElementContainer.Type;
    }
}
