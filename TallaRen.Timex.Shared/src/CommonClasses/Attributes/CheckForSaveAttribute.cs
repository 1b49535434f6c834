using System;

namespace TallaRen.Timex.Shared.CommonClasses.Attributes
{
    /// <summary>
    /// Objects of the class are checked before they are saved.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CheckForSaveAttribute : Attribute
    {
    }
}
