using System;
using System.Globalization;
using DevExpress.Data.Filtering;

namespace TallaRen.Timex.Shared.Convertors
{
    public static class SharedStatic
    {
        /// <summary>
        /// The start of Unix time, the earliest event time a service reads from.
        /// </summary>
        public static readonly DateTime MinUnixDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The name of this computer, as the product's services on it are addressed.
        /// </summary>
        public static string ComputerName => Environment.MachineName;

        /// <summary>
        /// Address of a WCF service of the product: net.tcp to the host and port, then the
        /// service path, e.g. "net.tcp://server:8000/Timex/Proxy/".
        /// </summary>
        /// <summary>
        /// The Oid as the SDK service hands it out.
        /// </summary>
        public static string Encode(int oid)
        {
            return oid.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The Oid of an SDK object's key.
        /// </summary>
        public static int Decode(this string oid)
        {
            return int.Parse(oid, CultureInfo.InvariantCulture);
        }

        public static string WcfConnectionString(string address, int port, string path)
        {
            return $"net.tcp://{address}:{port}/{path}";
        }

        /// <summary>
        /// The objects not deleted (XPO's deletion mark, GCRecord, not set).
        /// </summary>
        public static CriteriaOperator IsNotDeletedCriteria()
        {
            return CriteriaOperator.Parse("GCRecord is null");
        }
    }
}
