using System;
using System.Collections;
using System.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.Interfaces;

namespace TallaRen.Timex.Common.Others
{
    public static partial class CommonStatic
    {
        /// <summary>
        /// Stamps with the server's time every synchronised record (IUpdatable) whose TimeForUpdate was never
        /// set, as in a column the patch has just added, so that synchronisation reads a time for each.
        /// </summary>
        public static void SetNullUpdateProperties(TimexUnitOfWork uow)
        {
            var now = uow.GetServerUTC();
            var classes = typeof(IUpdatable).Assembly.GetTypes()
                .Select(type => type.GetProperty("TimeForUpdate", typeof(DateTime)))
                .Where(property => property != null && property.CanWrite && typeof(XPObject).IsAssignableFrom(property.DeclaringType)
                                   && typeof(IUpdatable).IsAssignableFrom(property.DeclaringType) && !property.DeclaringType.IsAbstract);
            foreach (var property in classes)
            {
                foreach (var item in ((IEnumerable) Activator.CreateInstance(typeof(XPCollection<>).MakeGenericType(property.DeclaringType), uow)).Cast<object>().Where(item => (DateTime) property.GetValue(item) == default(DateTime)))
                {
                    property.SetValue(item, now);
                }
            }
        }
    }
}
