/*
 * Turns native device callbacks into managed notifications: each Fire override from
 * AbstractCallbackSink passes its arguments unchanged to the matching raise_ method, while Dispose
 * calls ReleaseResources for the native state held below.
 */
namespace MSOProxy 
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;

	public partial class Capturer : AbstractCallbackSink, IDisposable
	{
		/// <summary>
		/// These raw native pointers are unmanaged, so the garbage collector neither tracks nor
		/// frees what they point to.
		/// </summary>
		unsafe MSO.device_handle* pdev_;
		unsafe MSO.config* pcfg_;
		unsafe MSO.callback_sink* psink_;
		uint tmout_;


		internal override void FireFingerCommand ( int cmd )
		{
			raise_FingerCommand(cmd);
		}
		
		internal override void FireCodeQuality ( int quality )
		{
			raise_CodeQuality(quality);
		}

		internal override void FireDetectQuality ( int quality )
		{
			raise_DetectQuality(quality);
		}

		internal override void FireEnrollment ( int currentFP, int totalFP, int currentFinger, int totalFingers )
		{
			raise_Enrollment(currentFP, totalFP, currentFinger, totalFingers);
		}

		internal override void FireLowImage ( Bitmap img )
		{
			raise_LowImage(img);
		}

		internal override void FireFinalImage ( Bitmap img )
		{
			raise_FinalImage(img);
		}

		internal override void FireHandleError ( string msg )
		{
			raise_HandleError(msg);
		}

		public void Dispose ()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// ReleaseResources runs only when disposing is true, so a call with false releases nothing
		/// here.
		/// </summary>
		protected virtual void Dispose ( bool disposing )
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}
	}
}
