// Stand-in for SmartInspect's PostSharp aspect library (SmartInspectPostSharp). No weaver exists here, so a marked
// method is not logged; with the weaver, each call would be written to the SmartInspect log with its arguments and
// result.
using System;

namespace SmartInspectPostSharp.Logging
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor)]
    public sealed class LogMethodAttribute : Attribute
    {
    }
}
