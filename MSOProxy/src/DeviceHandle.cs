namespace MSOProxy 
{
	using System;

	/// <summary>
	/// An open MSO sensor. Capturers and matchers borrow its native handle, so it is disposed after them.
	/// </summary>
	public class DeviceHandle : IDisposable
	{
		unsafe MSO.device_handle* pdev_;

		unsafe public DeviceHandle ( string deviceId, int timeout )
		{
			pdev_ = MSO.internal_module_functions.device_open(deviceId, timeout);
			if (pdev_ == null)
				throw new InvalidOperationException("MSO device " + deviceId + " is not connected.");
		}

		unsafe internal MSO.device_handle* pdev ()
		{
			return pdev_;
		}

		public void Dispose ()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		unsafe protected virtual void Dispose ( bool disposing )
		{
			if (disposing && pdev_ != null)
			{
				MSO.internal_module_functions.device_close(pdev_);
				pdev_ = null;
			}
		}
	}
}
