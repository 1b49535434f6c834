/*
 * Fronts an ISagemSdk created by SdkFactory for a fixed ip and port, and forwards each call to
 * that inner instance. Each method carries the OnRemoteProcessTerminated aspect. When a public
 * call fails because the remote process ended, the aspect calls RecreateSdk to put in a new inner
 * instance, and the caller gets a ConnectionException. The sdk field is the only mutable state,
 * and both RecreateSdk and Dispose release it through ReleaseSdk first.
 */
using System;
using System.Collections.Generic;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;

namespace TallaRen.Timex.SagemPlugin.Sdk
{
	internal sealed class SagemSdkProxy : ISagemSdk
	{
		#region Public Members

		/// <summary>
		/// The inner instance is created here, so a constructed proxy can be used without a
		/// separate connect step.
		/// </summary>
		[OnRemoteProcessTerminated]
		public SagemSdkProxy(string ip, int port)
		{
			this.ip = ip;
			this.port = port;

			this.RecreateSdk();
		}

		/// <inheritdoc />
		[OnRemoteProcessTerminated]
		public void Dispose()
		{
			this.ReleaseSdk();
		}

		[OnRemoteProcessTerminated]
		public void TestConnect()
		{
			this.sdk.TestConnect();
		}

		[OnRemoteProcessTerminated]
		public void ClearAll()
		{
			this.sdk.ClearAll();
		}

		[OnRemoteProcessTerminated]
		public void ClearEvents()
		{
			this.sdk.ClearEvents();
		}

		[OnRemoteProcessTerminated]
		public List<SagemEvent> GetEvents(DateTime timeFrom, DateTime timeTo)
		{
			return this.sdk.GetEvents(timeFrom, timeTo);
		}

		[OnRemoteProcessTerminated]
		public void UploadUsers(List<User> users)
		{
			this.sdk.UploadUsers(users);
		}

		[OnRemoteProcessTerminated]
		public void UploadTimeZones(List<DataTypes.TimeZone> timeZones)
		{
			this.sdk.UploadTimeZones(timeZones);
		}

		[OnRemoteProcessTerminated]
		public Fingerprint AcquireFingerTemplate()
		{
			return this.sdk.AcquireFingerTemplate();
		}

		[OnRemoteProcessTerminated]
		public List<User> GetUsersFromTerminal()
		{
			return this.sdk.GetUsersFromTerminal();
		}

		[OnRemoteProcessTerminated]
		public void UploadSettings(DeviceSettings settings)
		{
			this.sdk.UploadSettings(settings);
		}

		[OnRemoteProcessTerminated]
		public void SyncDataTime(DateTime dateTime, System.TimeZoneInfo info)
		{
			this.sdk.SyncDataTime(dateTime, info);
		}

		[OnRemoteProcessTerminated]
		public Dictionary<string, bool> CheckSettingsSupport(string[] settings)
		{
			return this.sdk.CheckSettingsSupport(settings);
		}

		[OnRemoteProcessTerminated]
		public List<Tuple<int, string>> GetTerminalButtons()
		{
			return this.sdk.GetTerminalButtons();
		}

		[OnRemoteProcessTerminated]
		public void ChangeAdminPassword(string newPassword)
		{
			this.sdk.ChangeAdminPassword(newPassword);
		}

		[OnRemoteProcessTerminated]
		internal void RecreateSdk()
		{
			// Releasing first hands the old instance back to SdkFactory, and if Create then
			// throws, sdk stays null instead of still pointing at the released instance.
			this.ReleaseSdk();
			this.sdk = SdkFactory.Create(this.ip, this.port);
		}

		#endregion

		#region Private Members

		private readonly string ip;
		private readonly int port;
		private ISagemSdk sdk;

		[OnRemoteProcessTerminated]
		private void ReleaseSdk()
		{
			// The null check lets Dispose run more than once and lets the first RecreateSdk run
			// when no instance exists yet.
			if (this.sdk != null)
			{
				SdkFactory.Realese(this.sdk);
				this.sdk = null;
			}
		}

		#endregion
	}
}
