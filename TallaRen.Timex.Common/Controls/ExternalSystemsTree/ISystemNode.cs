namespace TallaRen.Timex.Common.Controls.ExternalSystemsTree
{
    /// <summary>
    /// A row of the external systems tree: its key, its parent's key (none for a top node) and what it shows.
    /// </summary>
    public interface ISystemNode
    {
        int Id { get; }

        int? ParentId { get; }

        string Name { get; }
    }
}
