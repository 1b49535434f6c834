namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An employee's role on a terminal as the SDK service hands it out; the values are those of the data
    /// model's DevicePrivileges, whose highest role, the supervisor, is the terminal's administrator.
    /// </summary>
    public enum EDeviceUserRole
    {
        User = 0,
        Registrator = 1,
        Manager = 2,
        Admin = 3
    }
}
