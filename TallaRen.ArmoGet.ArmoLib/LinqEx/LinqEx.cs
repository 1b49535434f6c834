namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    /// <summary>
    /// Enumeration and enum helpers shared by the parts. Each member is added with the part that first calls it.
    /// </summary>
    public static partial class LinqEx
    {
    }
}
