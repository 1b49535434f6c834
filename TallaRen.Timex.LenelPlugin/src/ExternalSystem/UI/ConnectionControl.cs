/*
 * Edits the SQL connection settings. It keeps a properties object that defaults to the local
 * server and the AccessControl catalog. Encrypted settings are decrypted into it and shown in the
 * child control. User edits are copied back into it and reported through FireSettingsChangedEvent.
 * GetSettings encrypts it again.
 */
using System.Data.SqlClient;
using TallaRen.Timex.LenelPlugin.Lenel;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Common.Database;
using Newtonsoft.Json;


namespace TallaRen.Timex.LenelPlugin.ExternalSystem.UI
{
	internal sealed partial class ConnectionControl : SDK.ExternalSystem.UI.SettingsControl
	{
		private readonly SqlConnectionProperties properties = new SqlConnectionProperties("(local)", "", "", false, "AccessControl");

		public ConnectionControl()
		{
			InitializeComponent();
			UpdateSettings();
		}

		public override void SetSettings(string settings)
		{
			// A null value leaves the defaults, or the last loaded values, in place.
			if (settings == null) return;
			JsonConvert.PopulateObject(CommonStatic.DecryptProperties(settings), properties);
			UpdateSettings();
		}

		private void UpdateSettings()
		{
			// Unsubscribing while the values are pushed keeps the programmatic fill from reporting
			// a change. Removing before adding also prevents a double subscription.
			sqlSettXtraUserControl1.OnPropertiesChanged -= OnPropertiesChanged;
			sqlSettXtraUserControl1.SetConnPropsToControls(properties);
			sqlSettXtraUserControl1.OnPropertiesChanged += OnPropertiesChanged;
		}

		private void OnPropertiesChanged()
		{
			var settings = sqlSettXtraUserControl1.GetConnPropsFromControls();
			// The fields are copied one by one so that the same properties instance is kept.
			properties.Catalog = settings.SqlProperties.Catalog;
			properties.DataSource = settings.SqlProperties.DataSource;
			properties.AuthSQL = settings.SqlProperties.AuthSQL;
			properties.UserId = settings.SqlProperties.UserId;
			properties.Password = settings.SqlProperties.Password;
			FireSettingsChangedEvent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				sqlSettXtraUserControl1.OnPropertiesChanged -= OnPropertiesChanged;
				components?.Dispose();
			}

			base.Dispose(disposing);
		}

		public override string GetSettings() => CommonStatic.EncryptSerializeProperties(properties);
	}
}
