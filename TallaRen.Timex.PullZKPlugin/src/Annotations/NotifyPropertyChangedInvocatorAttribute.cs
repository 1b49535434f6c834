using System;

namespace TallaRen.Timex.PullZKPlugin.Annotations
{
    /// <summary>
    /// Marks the method that raises PropertyChanged for the property named in its argument (a hint
    /// for code analysis; it changes nothing at run time).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
