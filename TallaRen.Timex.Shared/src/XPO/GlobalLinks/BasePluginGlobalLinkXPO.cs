using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.GlobalLinks
{
    /// <summary>
    /// A rule's trigger or operation given by a plugin: its settings as the plugin's JSON.
    /// </summary>
    public class BasePluginGlobalLinkXPO : XPObject
    {
        private string settings;

        public BasePluginGlobalLinkXPO(Session session) : base(session) { }

        [Size(SizeAttribute.Unlimited)]
        public string Settings
        {
            get { return settings; }
            set { SetPropertyValue(nameof(Settings), ref settings, value); }
        }
    }
}
