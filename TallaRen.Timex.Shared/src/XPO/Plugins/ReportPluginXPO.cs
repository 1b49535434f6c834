/*
 * Groups report templates under one report plugin through a one-to-many link.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Plugins
{
    /// <summary>
    /// A report plugin with its report templates.
    /// </summary>
    public sealed class ReportPluginXPO : XPObject
    {
        public ReportPluginXPO(Session session) : base(session) { }

        [Association("ReportPlugin-ReportTemplates")]
        public XPCollection<ReportTemplateXPO> ReportTemplates
        {
            // Read-only list that XPO fills with the templates pointing at this plugin through the
            // same association name.
            get { return GetCollection<ReportTemplateXPO>(nameof(ReportTemplates)); }
        }
    }
}
