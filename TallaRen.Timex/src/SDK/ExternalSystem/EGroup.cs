namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// The kind of system a plugin connects, declared by its ExternalSystemPlugin attribute.
    /// </summary>
    public enum EGroup
    {
        DeviceGroup = 0,
        Controller = 1,
        PhysicalSystem = 2,
    }
}
