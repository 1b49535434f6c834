using TallaRen.Timex.Common.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.Common.ExternalSystems
{
    /// <summary>
    /// An element type in a palette that elements are dragged from into a system tree; Enabled says
    /// whether the configuration takes one more of it now.
    /// </summary>
    public class TreeListElement : ITreeNode
    {
        public TreeListElement(EType type)
        {
            this.Type = type;
            this.Name = ResManager.GetString(type.ToString()) ?? type.ToString();
        }

        public EType Type { get; }

        public string Name { get; set; }

        public bool Enabled { get; set; } = true;

        public string ID => this.Type.ToString();

        public string ParentID => string.Empty;

        public string TypeName => this.Name;

        public byte Address => 0;
    }
}
