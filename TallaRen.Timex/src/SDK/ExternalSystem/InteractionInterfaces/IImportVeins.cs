using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces
{
    /// <summary>
    /// A device that can read one finger's vein template of a person; the template comes back as
    /// text.
    /// </summary>
    public interface IImportVeins
    {
        string ImportVeins(IElementContainer elementContainer, int employeePin, int fingerId, ILifetimeInfo lifetimeInfo);
    }
}
