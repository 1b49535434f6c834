/*
 * Represents one Lenel system to the host SDK. It holds the plugin's connection properties,
 * service settings parsed from JSON and element settings that the host reads and writes as JSON.
 * Data import is handed to LenelCommand. Realtime polling checks the database connection, then
 * runs RealtimeImport or EventsImportCommand depending on the CoolLenelImport app setting, and
 * returns an empty sequence in every branch. Status and prevStatus carry state between polls, so
 * the first good poll after construction or after a failed connection imports nothing.
 */
using System;
using TallaRen.ArmoGet.ArmoLib.DebugEx;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Database;
using TallaRen.Timex.LenelPlugin.Lenel;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.Shared.CommonClasses;
using System.Linq;
using System.Configuration;
using System.Collections.Generic;
using TallaRen.Timex.SDK.ExternalSystem.Events;
using Newtonsoft.Json;
using TallaRen.Timex.SDK.ExternalSystem.UI;


namespace TallaRen.Timex.LenelPlugin.ExternalSystem
{
	internal sealed class Element : IElement, IImportData, IRealtime
	{
		private readonly SqlConnectionProperties connectionProperties;
		private readonly ServiceSettings panelServiceSettings = new ServiceSettings();
		private readonly bool isCoolImport;

		internal Element(string id, string name, string serviceSettings, SqlConnectionProperties connectionProperties)
		{
			// Read once per element; it picks the realtime importer and decides whether
			// ReadConfiguration also calls SetCoolImportSettings.
			isCoolImport = ConfigurationManager.AppSettings.SafelyGetValue(item => bool.Parse(item["CoolLenelImport"]));

			this.connectionProperties = connectionProperties;
			Id = id;
			Name = name;

			// PopulateObject overwrites only the properties present in the JSON, so missing ones
			// keep their defaults.
			serviceSettings.IfNotNull(item => JsonConvert.PopulateObject(item, panelServiceSettings));
			// Starts empty; real values arrive through SetSettings from FillElements,
			// SynchronizeConfiguration or ReadConfiguration.
			Settings = new ElementSettings();
		}

		private ElementSettings Settings { get; }
		public string Id { get; }

		public string Name { get; }

		public EType Type => EType.LenelSystems;

		public EStatus Status { get; set; }

		public string GetServiceSettings() => JsonConvert.SerializeObject(panelServiceSettings);

		public string GetSettings() => JsonConvert.SerializeObject(Settings);

		/// <summary>
		/// Settings has no setter, so new values have to be applied to the existing instance.
		/// </summary>
		public void SetSettings(string settings) => ElementSettings.Set(Settings, settings);

		public void ImportData(IElementContainer elementContainer, string settings, ILifetimeInfo lifetimeInfo)
		{
			new LenelCommand().Execute(connectionProperties.ConnectionString, Id, JsonConvert.DeserializeObject<ImportSettings>(settings), Settings,
				panelServiceSettings, lifetimeInfo);
		}

		public SettingsControl GetSettingsControl() => new UI.ImportDataXtraUserControl();

		public IEnumerable<Event> GetRealtimeEvents(IElementContainer elementContainer, TimeZoneInfo pluginTimeZone, ICanceler canceler)
		{
			var connectionString = connectionProperties.ConnectionString;

			// Set to Connected before the check. The failure handler downgrades it and also sets
			// prevStatus, so the next successful poll is skipped.
			Status = EStatus.Connected;
			new LinqReader(connectionString).SafelyDoAction(item => item.CheckConnection(),
				ex =>
				{
					ex.Log();
					prevStatus = Status = EStatus.ConnectionFiled;
				});

			// Settings come from the container's element rather than this instance, so the cast
			// requires the container to hold an Element.
			if (Status == EStatus.ConnectionFiled || !((Element)elementContainer.Element).Settings.IsRealtimeImportEvents)
			{
				canceler.ThrowIfCancellationRequested(5000);
				return Enumerable.Empty<Event>();
			}

			// Example: on the first poll prevStatus still has its initial value, so it becomes
			// Connected and nothing is imported. The second poll imports. After a failed poll the
			// same one-poll skip happens again.
			if ((long)prevStatus == 0x100000000000 || prevStatus == EStatus.ConnectionFiled)
			{
				prevStatus = EStatus.Connected;
				return Enumerable.Empty<Event>();
			}

			var settings = ((Element)elementContainer.Element).Settings;
			if (isCoolImport)
				new RealtimeImport().Start(connectionString, Id, settings, canceler);
			else
				new EventsImportCommand(connectionString, Id).ImportRealtimeEvents(settings, canceler);

			return Enumerable.Empty<Event>();
		}

		/// <summary>
		/// Initial marker, compared by its long value above, so the first poll can be told apart
		/// from later ones.
		/// </summary>
		private EStatus prevStatus = (EStatus)0x100000000000;

		/// <summary>
		/// Rebuilds the settings, keeping the user-chosen values and refreshing the column lists
		/// from the database.
		/// </summary>
		public void ReadConfiguration(IElementContainer elementContainer)
		{
			var settings = ((Element)elementContainer.Element).Settings;
			var reader = new LinqReader(connectionProperties.ConnectionString, settings.CompanyFieldName, settings.CompanyRemoteFieldName);
			// Key columns are excluded. ToList keeps the structure query from running again for
			// each use below.
			var fields = reader.GetStructure("UDFEMP").Where(item => !item.IsKey).ToList();
			// RelatedTables maps each int-compatible column that also names an existing table to
			// that table's string columns. For example, an int column DEPT and a table DEPT with a
			// string NAME give "DEPT" → ["NAME"].
			ElementSettings newSetting = new ElementSettings
			{
				DefaultSchedulerOid = settings.DefaultSchedulerOid,
				DefaultWorkingAreaOid = settings.DefaultWorkingAreaOid,
				DismissedDepartment = settings.DismissedDepartment,
				CompanyFieldName = settings.CompanyFieldName,
				CompanyRemoteFieldName = settings.CompanyRemoteFieldName,
				Hierarchy = settings.Hierarchy,
				EventsPackCount = settings.EventsPackCount,
				IsRealtimeImportEvents = settings.IsRealtimeImportEvents,
				EmpTableFields = fields.Select(item => item.Name).ToList(),
				RelatedTables = fields.Where(item => item.Type.IsAssignableFrom(typeof(int)) && reader.IsTableExist(item.Name)).ToDictionary(item => item.Name,
					item => reader.GetStructure(item.Name).Where(field => field.Type.IsAssignableFrom(typeof(string))).Select(field => field.Name).ToList())
			};
			elementContainer.Element.SetSettings(JsonConvert.SerializeObject(newSetting));

			// Settings are already stored here, so a failure in SetCoolImportSettings is only
			// logged.
			if (!isCoolImport) return;
			try
			{
				reader.SetCoolImportSettings();
			}
			catch (Exception exception)
			{
				exception.Log();
			}
		}
	}
}
