using System;

namespace TallaRen.Timex.Common.Controls.EmpsChooser.FilterStrategy
{
    /// <summary>
    /// What a filter may choose from: the employees an operator may see and the sources of events. The unlimited
    /// filter without sources, the only one here, limits nothing and holds nothing to release.
    /// </summary>
    public class BaseFilter : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}
