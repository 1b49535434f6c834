using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.Common.Interfaces
{
    /// <summary>
    /// A row of a tree list of system elements: its id and its parent's id (empty for a root) place it in
    /// the tree.
    /// </summary>
    public interface ITreeNode
    {
        string ID { get; }

        string ParentID { get; }

        string Name { get; set; }

        string TypeName { get; }

        byte Address { get; }

        EType Type { get; }
    }
}
