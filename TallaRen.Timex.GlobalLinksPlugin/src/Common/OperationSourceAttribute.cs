using System;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.GlobalLinksPlugin.Common
{
    /// <summary>
    /// Marks a filter of operation sources with the class of the sources it keeps and the notification that
    /// tells of their changes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class OperationSourceAttribute : Attribute
    {
        public OperationSourceAttribute(ENotificationType observingType, Type sourceClass)
        {
            this.ObservingType = observingType;
            this.ClassFullName = sourceClass.FullName;
        }

        public ENotificationType ObservingType { get; }

        public string ClassFullName { get; }
    }
}
