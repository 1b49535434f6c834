/*
 * Three camera states, numbered from zero, returned by ICameraPlugin.GetCameraStatus.
 */
namespace TallaRen.Timex.SDK.Enums
{
    public enum ECameraStatus
    {
        Offline = 0,
        Online = 1,
        Recording = 2,
    }
}
