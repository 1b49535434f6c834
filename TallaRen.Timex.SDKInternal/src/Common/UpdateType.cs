/*
 * Three kinds of update: function start, function end and timer reset.
 */
namespace TallaRen.Timex.SDKInternal.Common
{
    internal enum UpdateType
    {
        FunctionStart,
        FunctionEnd,
        ResetTimer
    }
}
