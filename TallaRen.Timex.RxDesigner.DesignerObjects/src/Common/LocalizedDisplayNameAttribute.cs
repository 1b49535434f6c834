using System;
using System.ComponentModel;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.RxDesigner.Common
{
    /// <summary>
    /// A display name from the product's texts by its resource name; the name itself where there is no text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute(string resourceName)
            : base(resourceName)
        {
        }

        public override string DisplayName => ResManager.GetString(DisplayNameValue) ?? DisplayNameValue;
    }
}
