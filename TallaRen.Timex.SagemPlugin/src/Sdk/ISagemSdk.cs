using System;
using System.Collections.Generic;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;

namespace TallaRen.Timex.SagemPlugin.Sdk
{
	/// <summary>
	/// The work Timex does on one terminal.
	/// </summary>
	public interface ISagemSdk : IDisposable
	{
		/// <summary>
		/// Throws when the terminal does not answer.
		/// </summary>
		void TestConnect();

		/// <summary>
		/// Empties the terminal's user database.
		/// </summary>
		void ClearAll();

		void ClearEvents();

		/// <summary>
		/// The log entries from timeFrom to timeTo, both on the terminal's clock.
		/// </summary>
		List<SagemEvent> GetEvents(DateTime timeFrom, DateTime timeTo);

		void UploadUsers(List<User> users);

		void UploadTimeZones(List<DataTypes.TimeZone> timeZones);

		/// <summary>
		/// A finger laid on the terminal's own sensor.
		/// </summary>
		Fingerprint AcquireFingerTemplate();

		List<User> GetUsersFromTerminal();

		void UploadSettings(DeviceSettings settings);

		/// <summary>
		/// Sets the terminal's clock to dateTime as it reads in the terminal's zone.
		/// </summary>
		void SyncDataTime(DateTime dateTime, TimeZoneInfo info);

		/// <summary>
		/// For each setting name, whether the terminal has that setting.
		/// </summary>
		Dictionary<string, bool> CheckSettingsSupport(string[] settings);

		/// <summary>
		/// The terminal's T&amp;A keys: number and label.
		/// </summary>
		List<Tuple<int, string>> GetTerminalButtons();

		void ChangeAdminPassword(string newPassword);
	}
}
