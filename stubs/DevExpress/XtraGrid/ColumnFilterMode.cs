// Stand-in for DevExpress XtraGrid: how a column is filtered (by its values or by the text shown).
namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode
    {
        Value,
        DisplayText
    }
}
