using System.Collections.Generic;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// An element that makes the elements below it itself, for example from what it read from its
    /// system.
    /// </summary>
    public interface IComposite
    {
        IEnumerable<IElement> GetChildren();
    }
}
