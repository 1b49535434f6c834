/*
 * Callback delegate that receives a finger index and a capture index during enrollment.
 */
using System;


namespace Ralsalio.ValsaRen.Maci
{
	public delegate void EnrollmentEvent(Int32 finger_index, Int32 capture_index);
}
