/*
 * Enumerates nine data kinds, from Employee through Image, numbered 0 to 8.
 */
namespace TallaRen.Timex.LenelPlugin.Lenel
{
    internal enum DataType
    {
        Employee,
        Department,
        Division,
        Post,
        Company,
        RegPoint,
        TimeZone,
        Event,
        Image
    }
}
