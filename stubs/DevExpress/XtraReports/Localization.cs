// Stand-in for DevExpress XtraReports: the attributes and names that put a property into the report designer's
// property grid. The product's texts were looked up in its resources; here each text comes from its name.
using System;
using System.ComponentModel;

namespace DevExpress.XtraReports
{
    /// <summary>
    /// The resource finder type that DXDisplayName attributes of report properties name.
    /// </summary>
    public class ResFinder
    {
    }

    public static class AssemblyInfo
    {
        /// <summary>
        /// The assembly of the report designer's property editors.
        /// </summary>
        public const string SRAssemblyReportsExt = "DevExpress";
    }
}

namespace DevExpress.XtraReports.Localization
{
    public enum ReportStringId
    {
        CatLayout,
        CatAppearance,
        CatData
    }

    /// <summary>
    /// The property grid category of a report string: CatLayout is "Layout".
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class SRCategoryAttribute : CategoryAttribute
    {
        public SRCategoryAttribute(ReportStringId id)
            : base(id.ToString().Substring("Cat".Length))
        {
        }
    }
}

namespace DevExpress.XtraReports.Design
{
    /// <summary>
    /// The description of a report property, by its resource name (here the name is the description).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class XtraReportsLocalizedDescriptionAttribute : DescriptionAttribute
    {
        public XtraReportsLocalizedDescriptionAttribute(string name)
            : base(name)
        {
        }
    }
}
