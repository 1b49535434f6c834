using System;

namespace TallaRen.Timex.Shared.Audit
{
    /// <summary>
    /// Marks a class whose every change is audited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StrongAuditAttribute : Attribute
    {
    }
}
