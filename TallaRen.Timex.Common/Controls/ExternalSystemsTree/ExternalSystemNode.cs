using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Common.Controls.ExternalSystemsTree
{
    /// <summary>
    /// An external system object in the tree; a screen may disable it (it can then not be chosen).
    /// </summary>
    public sealed class ExternalSystemNode : ISystemNode
    {
        public ExternalSystemNode(ExternalSystemObjectXPO externalSystemObject)
        {
            this.ExternalSystemXPO = externalSystemObject;
        }

        public ExternalSystemObjectXPO ExternalSystemXPO { get; }

        public bool Enabled { get; set; } = true;

        public int Id => this.ExternalSystemXPO.Oid;

        public int? ParentId => this.ExternalSystemXPO.Parent?.Oid;

        public string Name => this.ExternalSystemXPO.Name;

        public EType Type => this.ExternalSystemXPO.Type;
    }
}
