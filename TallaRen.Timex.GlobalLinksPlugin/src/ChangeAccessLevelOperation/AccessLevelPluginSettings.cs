/*
 * Settings for the access-level operation, read from JSON: which employees to select, which access
 * levels to assign, and an optional card validity window.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.ChangeAccessLevelOperation {
	using System;
	using Common;
	using System.Collections.Generic;
	using Newtonsoft.Json;

	[JsonObject]
	internal sealed class AccessLevelPluginSettings {
		public string UseEmpFromTrigger {
			get;
			set;
		}
		public string Filter {
			get;
			set;
		}

		public HashSet<int> AccessLevels {
			get;
			set;
		}

		/// <summary>
		/// Zero leaves card validity dates untouched; any other value copies StartDate and EndDate
		/// onto each selected employee, nulls included.
		/// </summary>
		public int TimeIntervalType {
			get;
			set;
		}

		public DateTime? StartDate {
			get;
			set;
		}

		public DateTime? EndDate {
			get;
			set;
		}
	}
}
