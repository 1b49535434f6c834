using System;

namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// Says whether changes of the class are written to the operation log.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LogAttribute : Attribute
    {
        public LogAttribute(bool isLogged)
        {
            IsLogged = isLogged;
        }

        public bool IsLogged { get; }
    }
}
