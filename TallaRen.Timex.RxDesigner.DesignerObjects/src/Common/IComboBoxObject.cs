namespace TallaRen.Timex.RxDesigner.Common
{
    /// <summary>
    /// An item of the designer's element list, shown by its name.
    /// </summary>
    public interface IComboBoxObject
    {
        string Name { get; }
    }
}
