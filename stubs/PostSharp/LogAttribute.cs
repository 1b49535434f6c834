// Stand-in for PostSharp Diagnostics' [Log] aspect. No weaver exists here, so marked code is not logged; the
// attribute only carries the settings the code gives it.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogAttribute : Attribute
    {
        /// <summary>
        /// True takes the marked element out of logging that an outer [Log] would give it.
        /// </summary>
        public bool AttributeExclude { get; set; }
    }
}
