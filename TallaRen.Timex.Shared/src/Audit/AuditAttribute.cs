using System;

namespace TallaRen.Timex.Shared.Audit
{
    /// <summary>
    /// Puts a class or property under audit and says what the audit record keeps of a changed
    /// value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class AuditAttribute : Attribute
    {
        public AuditAttribute(EChangedValuesBehavior changedValuesBehavior)
        {
            ChangedValuesBehavior = changedValuesBehavior;
        }

        public EChangedValuesBehavior ChangedValuesBehavior { get; }

        public enum EChangedValuesBehavior
        {
            /// <summary>
            /// The old and new values are kept and shown.
            /// </summary>
            Display,

            /// <summary>
            /// Only the fact of the change is kept (passwords, images).
            /// </summary>
            NotSave,

            /// <summary>
            /// The values are kept but not shown.
            /// </summary>
            NotDisplay
        }
    }
}
