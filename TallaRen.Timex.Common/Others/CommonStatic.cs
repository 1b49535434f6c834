using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.Interfaces;

namespace TallaRen.Timex.Common.Others
{
    public static class CommonStatic
    {
        /// <summary>
        /// SQL Server's error number for a transaction chosen as a deadlock victim.
        /// </summary>
        private const int DeadlockErrorNumber = 1205;

        /// <summary>
        /// Runs the action again for as long as it fails with a deadlock; getSqlException finds the SQL error in
        /// the exception caught (null: not a SQL error). Any other failure is thrown on.
        /// </summary>
        public static void ExecuteForeverIfDeadlock<TException>(Action action, Func<TException, SqlException> getSqlException)
            where TException : Exception
        {
            while (true)
            {
                try
                {
                    action();
                    return;
                }
                catch (TException exception)
                {
                    var sqlException = getSqlException(exception);
                    if (sqlException == null || sqlException.Errors.Cast<SqlError>().All(error => error.Number != DeadlockErrorNumber))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The values of the enum type marked [Obsolete].
        /// </summary>
        public static IEnumerable<object> GetObsoleteEnumValues(Type enumType)
        {
            return Enum.GetValues(enumType).Cast<object>()
                .Where(value => enumType.GetField(value.ToString()).IsDefined(typeof(ObsoleteAttribute), false));
        }

        /// <summary>
        /// The MD5 hash of the text's UTF-8 bytes, as hex digits (empty for null).
        /// </summary>
        public static string ComputeStringHash(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }

            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(item => item.ToString("x2")));
            }
        }

        /// <summary>
        /// A sequence of the one item.
        /// </summary>
        public static IEnumerable<T> ToIEnumerable<T>(T item)
        {
            yield return item;
        }

        /// <summary>
        /// Stamps with the server's time every synchronised record (IUpdatable) whose TimeForUpdate was never
        /// set, as in a column the patch has just added, so that synchronisation reads a time for each.
        /// </summary>
        public static void SetNullUpdateProperties(TimexUnitOfWork uow)
        {
            var now = uow.GetServerUTC();
            var properties = typeof(IUpdatable).Assembly.GetTypes()
                .Select(type => type.GetProperty("TimeForUpdate", typeof(DateTime)))
                .Where(property => property != null && property.CanWrite && typeof(XPObject).IsAssignableFrom(property.DeclaringType)
                                   && typeof(IUpdatable).IsAssignableFrom(property.DeclaringType) && !property.DeclaringType.IsAbstract);
            foreach (var property in properties)
            {
                foreach (var item in ((IEnumerable) Activator.CreateInstance(typeof(XPCollection<>).MakeGenericType(property.DeclaringType), uow)).Cast<object>().Where(item => (DateTime) property.GetValue(item) == default(DateTime)))
                {
                    property.SetValue(item, now);
                }
            }
        }

        /// <summary>
        /// Background of the focused node of a tree whose nodes cannot be edited.
        /// </summary>
        public static Color GetHighlightColor()
        {
            return SystemColors.Highlight;
        }

        /// <summary>
        /// Background of a node that cannot be edited.
        /// </summary>
        public static Color GetDisabledColor()
        {
            return SystemColors.Control;
        }

        /// <summary>
        /// Text of a node that cannot be edited.
        /// </summary>
        public static Color GetDisabledTextColor()
        {
            return SystemColors.GrayText;
        }
    }
}
