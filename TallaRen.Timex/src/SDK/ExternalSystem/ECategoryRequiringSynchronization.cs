using System;

namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// The categories of employee data whose change a plugin must upload to its system; a plugin
    /// combines the ones it needs.
    /// </summary>
    [Flags]
    public enum ECategoryRequiringSynchronization
    {
        None = 0,
        AccessPassport = 1,
        ExtendedIdentifiers = 2,
        SimpleIdentifiers = 4,
    }
}
