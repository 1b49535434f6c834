/*
 * Persistent report template tying a plugin, its XML settings, a layout, a filter control and a
 * rule together under a name, version and generated string ID. It uses the same dirty-flag scheme
 * as the other updatable records: a Name assignment raises a private flag, and
 * SetChangingTimeIfNeed turns the flag into a TimeForUpdate stamp and clears it. Writes to the
 * flag are ignored while XPO loads or saves. New templates start dirty with a fresh GUID.
 */
using System;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO.Plugins;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;

namespace TallaRen.Timex.Shared.XPO
{
    [SDKClass(FriendlyName = @"ReportTemplate", FriendlyNameInPlural = @"ReportTemplates", Property = PropertyGenerator.GetAllProperty)]
    [Notification(typeof(BaseNotificationProvider))]
    [DXDisplayName(typeof(ReportTemplateXPO), "Timex", "ReportTemplate")]
    public sealed class ReportTemplateXPO : XPObject, IIdentifiable, IUpdatable
    {
        private FilterControlXPO filterControl;
        private string id;
        private string name;
        private ReportPluginXPO plugin;
        private string pluginSettingsXML;
        private ReportLayoutXPO reportLayout;
        private RuleXPO rule;
        private bool updated;
        private string version;
        /// <summary>
        /// Holder for the delayed TimeForUpdate member, read on first access.
        /// </summary>
        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();

        public ReportTemplateXPO(Session session)
            : base(session)
        {
        }

        [SDKProperty]
        [DXDisplayName(typeof(ReportTemplateXPO), "Timex", "Name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Name is the only setter here that raises the dirty flag. With no equality check,
                // it does so even when the value is unchanged.
                SetPropertyValue("Name", ref name, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Unlimited size stores the XML in an unbounded text column instead of the default string
        /// length.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string PluginSettingsXML
        {
            get
            {
                return pluginSettingsXML;
            }
            set
            {
                SetPropertyValue("PluginSettingsXML", ref pluginSettingsXML, value);
            }
        }

        public ReportLayoutXPO ReportLayout
        {
            get
            {
                return reportLayout;
            }
            set
            {
                SetPropertyValue("ReportLayout", ref reportLayout, value);
            }
        }

        public FilterControlXPO FilterControl
        {
            get
            {
                return filterControl;
            }
            set
            {
                SetPropertyValue("FilterControl", ref filterControl, value);
            }
        }

        public RuleXPO Rule
        {
            get
            {
                return rule;
            }
            set
            {
                SetPropertyValue("Rule", ref rule, value);
            }
        }

        [SDKProperty]
        [DXDisplayName(typeof(ReportTemplateXPO), "Timex", "Version")]
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                SetPropertyValue("Version", ref version, value);
            }
        }

        /// <summary>
        /// One end of the ReportPlugin-ReportTemplates association, matched by name on the plugin
        /// side.
        /// </summary>
        [Association("ReportPlugin-ReportTemplates")]
        public ReportPluginXPO Plugin
        {
            get
            {
                return plugin;
            }
            set
            {
                SetPropertyValue("Plugin", ref plugin, value);
            }
        }

        /// <summary>
        /// Delayed in group "Update" and saved only when assigned since loading.
        /// </summary>
        [Delayed("timeForUpdate", "Update", true)]
        public DateTime TimeForUpdate
        {
            get
            { return (DateTime)timeForUpdate.Value; }
            set
            { timeForUpdate.Value = value; }
        }

        /// <summary>
        /// Dirty-flag wrapper: writes are dropped while loading or saving, so XPO populating Name
        /// from storage does not mark the template changed.
        /// </summary>
        [NonPersistent]
        private bool Updated
        {
            get
            {
                return updated;
            }
            set
            {
                if (IsSaving || IsLoading)
                {
                    return;
                }
                updated = value;
            }
        }

        [DXDisplayName(typeof(ReportTemplateXPO), "Timex", "ID")]
        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                SetPropertyValue("ID", ref id, value);
            }
        }

        /// <summary>
        /// After Name changes, a call with t stores t in TimeForUpdate and clears the flag. Later
        /// calls do nothing until the next change.
        /// </summary>
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated)
            {
                return;
            }

            TimeForUpdate = changingTime;
            updated = false;
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Each new template gets a fresh 36-character GUID string as its ID; loaded templates
            // keep their stored one.
            ID = Guid.NewGuid().ToString();

            TimeForUpdate = default(DateTime);
            // Set through the field so a new template is dirty regardless of the Updated guard.
            updated = true;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
