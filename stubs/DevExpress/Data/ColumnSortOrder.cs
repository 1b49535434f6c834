// Stand-in for DevExpress.Data: the sort order of a look-up editor's column.
namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }
}
