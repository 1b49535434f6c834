namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's role on a terminal, in the order of EmployerXPO.PrivilegeNames. Stored by
    /// number, so the values are explicit.
    /// </summary>
    public enum DevicePrivileges
    {
        User = 0,
        Registrator = 1,
        Manager = 2,
        Supervisor = 3
    }
}
