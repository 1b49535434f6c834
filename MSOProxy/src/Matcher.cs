/*
 * Wraps a native matching configuration: the constructor takes the device pointer from a
 * DeviceHandle and creates a fresh config, which Dispose deletes.
 */
namespace MSOProxy 
{
	using System;
	using System.Security.Cryptography;

	public class Matcher : IDisposable
	{
		public const int BadIndex = -1;
		unsafe MSO.device_handle* pdev_;
		unsafe MSO.config* pcfg_;

		unsafe public Matcher ( DeviceHandle dev )
		{
			pdev_ = dev.pdev();
			pcfg_ = MSO.internal_module_functions.config_new();
		}
		/// <summary>
		/// Only the config is deleted here; the device pointer is left untouched.
		/// </summary>
		unsafe private void ReleaseConfig ()
		{
			MSO.internal_module_functions.config_delete(pcfg_);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseConfig();
			}
		}
	}
}
