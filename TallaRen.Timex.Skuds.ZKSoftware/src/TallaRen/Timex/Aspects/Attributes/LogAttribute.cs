using System;

namespace TallaRen.Timex.Aspects.Attributes
{
    /// <summary>
    /// The product's logging aspect (a PostSharp aspect). No weaver exists here, so a marked method
    /// is not logged; woven, each call would be written to the application's log with its
    /// arguments and result.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor)]
    internal sealed class LogAttribute : Attribute
    {
    }
}
