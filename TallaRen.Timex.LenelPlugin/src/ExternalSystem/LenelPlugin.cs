/*
 * Lenel plugin entry point exported through MEF. It keeps one SqlConnectionProperties instance
 * that every Element it creates shares, so later SetConnectionSettings calls change the connection
 * string those elements read on their next call. FillElements creates the element,
 * SynchronizeConfiguration seeds default settings, ReadConfiguration forwards to the element, and
 * FinalizePlugin removes this system's registration points. The lifecycle hooks do nothing.
 */
using System;
using TallaRen.Timex.Common.Database;
using TallaRen.Timex.SDK.ExternalSystem.Attributes;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKInternal.Interfaces;
using TallaRen.Timex.SDKService.SDKClasses;
using System.Linq;
using System.ComponentModel.Composition;

namespace TallaRen.Timex.LenelPlugin.ExternalSystem
{
	[ExternalSystemPlugin("Lenel Systems", EGroup.PhysicalSystem, "8fe9426a-37dc-4313-9249-6751681d5250")]
	[Export(typeof(IPlugin))]
	internal sealed class LenelPlugin : IPlugin
	{
		public void Dispose()
		{

		}

		public void OnStart(IElementContainer root)
		{

		}

		public void OnStop(IElementContainer root)
		{

		}

		public void SetTimeZone(TimeZoneInfo timeZone)
		{

		}

		public void FillElements(IElementContainer root)
		{
			// Only LenelSystems containers are accepted; any other type throws.
			if (root.Type == EType.LenelSystems)
				root.Element = new Element(root.Id, root.Name, root.ServiceSettings, connectionProperties);
			else
				throw new ArgumentException();

			// Without stored settings the element keeps its empty settings until synchronization
			// fills them.
			if (root.Settings != null)
				root.Element.SetSettings(root.Settings);
		}

		private readonly SqlConnectionProperties connectionProperties = new SqlConnectionProperties();
		/// <summary>
		/// Lazy creates each control on first request and returns the same instance afterwards.
		/// </summary>
		private readonly Lazy<UI.ConnectionControl> connectionSettingsControl = new Lazy<UI.ConnectionControl>(() => new UI.ConnectionControl());
		private readonly Lazy<UI.SettingsControl> systemSettingsControl = new Lazy<UI.SettingsControl>(() => new UI.SettingsControl());

		public SettingsControl GetConnectionSettingsControl(EAppearanceType type) => connectionSettingsControl.Value;

		public SettingsControl GetSettingsControl(EType type)
		{
			if (type == EType.LenelSystems)
				return systemSettingsControl.Value;

			throw new ArgumentException();
		}

		public void SetConnectionSettings(string settings)
		{
			// The settings string is encrypted. After decryption, its values are written into the
			// shared instance rather than a new one.
			Newtonsoft.Json.JsonConvert.PopulateObject(CommonStatic.DecryptProperties(settings), connectionProperties);
		}

		public string GetConnectionSettings() => CommonStatic.EncryptSerializeProperties(connectionProperties);

		public void TestConnection(ICanceler canceler)
		{
			// There is no catch here, so a failed check reaches the caller.
			new LinqReader(connectionProperties.ConnectionString).CheckConnection();
		}

		public void SynchronizeConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
		{
			// Defaults are written only in the NoDirection state: company field LOCATION, remote
			// field NAME, packs of 50000 events and realtime import on.
			if (root.SynchronizationStatus == ESynchronizationStatus.NoDirection)
			{
				var settings = new ElementSettings
				{
					CompanyFieldName = "LOCATION",
					CompanyRemoteFieldName = "NAME",
					EventsPackCount = 50000,
					IsRealtimeImportEvents = true
				};

				root.Element.SetSettings(Newtonsoft.Json.JsonConvert.SerializeObject(settings));
			}
		}

		public void ReadConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
		{
			((Element)root.Element).ReadConfiguration(root);
		}

		public void FinalizePlugin(IElementContainer root)
		{
			RemoveRegistrationPoints(root.Id);
		}

		public ECategoryRequiringSynchronization GetCategoriesRequiringSynchronization()
		{
			return ECategoryRequiringSynchronization.None;
		}

		private static void RemoveRegistrationPoints(string systemId)
		{
			// Opens its own SDK session. The finally block logs it out even if fetching or
			// removing the points throws.
			var engine = new ISDKServiceImpl(new TimexSdkUserProvider(), new HeartBeatChecker(),  new SdkCallbackProvider());
			var sessionId = engine.LogonUser("Lenel", string.Empty);
			try
			{
				var points = sessionId.GetAllElements<RegistrationPoint>(engine.GetPackRegistrationPoints);
				// Only points whose ExternalSystemID equals this system's Id are removed.
				engine.RemoveRegistrationPoints(sessionId, points.Where(item => item.ExternalSystemID == systemId).Select(item => item.Oid).ToArray());
			}
			finally
			{
				engine.LogoutUser(sessionId);
			}
		}
	}
}
