using System;

namespace TallaRen.Timex.Shared.CommonClasses.Attributes
{
    /// <summary>
    /// The SDK service methods made for a published class.
    /// </summary>
    [Flags]
    public enum PropertyGenerator
    {
        None = 0,
        GetAllProperty = 1,
        DeleteProperty = 2,
        GetPackProperty = 4,
        GetProperty = 8
    }
}
