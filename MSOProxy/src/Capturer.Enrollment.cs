namespace MSOProxy 
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Enrolls a finger on the sensor: the native layer's callbacks come back through Fire* as these
	/// events, raised on the thread that called CreateTemplate.
	/// </summary>
	public partial class Capturer
	{
		public event Action<int> FingerCommand;
		public event Action<int> CodeQuality;
		public event Action<int> DetectQuality;
		public event Action<int, int, int, int> Enrollment;
		public event Action<Bitmap> LowImage;
		public event Action<Bitmap> FinalImage;
		public event Action<string> HandleError;

		/// <summary>
		/// The device pointer is borrowed from dev, as in Matcher; timeout is how long, in milliseconds,
		/// each touch of the finger is awaited.
		/// </summary>
		unsafe public Capturer ( DeviceHandle dev, uint timeout )
		{
			pdev_ = dev.pdev();
			pcfg_ = MSO.internal_module_functions.config_new();
			psink_ = MSO.internal_module_functions.callback_sink_new(this);
			tmout_ = timeout;
		}

		/// <summary>
		/// Blocks until the finger is enrolled and gives its template; throws TimeoutException when no
		/// finger is laid on the sensor in time.
		/// </summary>
		unsafe public byte[] CreateTemplate ()
		{
			return MSO.internal_module_functions.enroll(pdev_, pcfg_, psink_, tmout_)
				?? throw new TimeoutException("No finger was laid on the sensor in time.");
		}

		unsafe void ReleaseResources ()
		{
			if (psink_ == null)
				return;
			MSO.internal_module_functions.callback_sink_delete(psink_);
			MSO.internal_module_functions.config_delete(pcfg_);
			psink_ = null;
			pcfg_ = null;
		}

		void raise_FingerCommand ( int cmd ) { FingerCommand?.Invoke(cmd); }
		void raise_CodeQuality ( int quality ) { CodeQuality?.Invoke(quality); }
		void raise_DetectQuality ( int quality ) { DetectQuality?.Invoke(quality); }
		void raise_Enrollment ( int currentFP, int totalFP, int currentFinger, int totalFingers )
		{
			Enrollment?.Invoke(currentFP, totalFP, currentFinger, totalFingers);
		}
		void raise_LowImage ( Bitmap img ) { LowImage?.Invoke(img); }
		void raise_FinalImage ( Bitmap img ) { FinalImage?.Invoke(img); }
		void raise_HandleError ( string msg ) { HandleError?.Invoke(msg); }
	}
}
