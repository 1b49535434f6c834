/*
 * Callback delegate that receives one FingerEventStatus for each finger event.
 */
namespace Ralsalio.ValsaRen.Maci
{
    public delegate void FingerEvent(FingerEventStatus finger_event);
}
