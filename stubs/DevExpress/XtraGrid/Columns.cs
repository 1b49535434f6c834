// Stand-in for DevExpress XtraGrid: the namespace of the grid's columns, which the screens import.
namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
    }
}
