using System;
using System.Text;
using DevExpress.Xpo;
using Newtonsoft.Json;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Skuds.Common
{
    /// <summary>
    /// The data last sent to a terminal, kept as JSON in its latest transaction. The transaction
    /// is marked begun (not succeeded) before the terminal is touched and succeeded with the data
    /// once the upload is done, so an interrupted upload is seen by the next one.
    /// </summary>
    internal static class ScudStatic
    {
        public static void SetBegin(LatestTransactionXPO transaction, UnitOfWork unitOfWork)
        {
            transaction.WasTransactionSucceeded = false;
            unitOfWork.CommitChanges();
        }

        public static void SetData(LatestTransactionXPO transaction, byte[] serializedData, UnitOfWork unitOfWork)
        {
            transaction.SerializedData = serializedData;
            transaction.WasTransactionSucceeded = true;
            unitOfWork.CommitChanges();
        }

        /// <summary>
        /// Null when the transaction holds no data or data that cannot be read.
        /// </summary>
        public static T GetDeserializedData<T>(LatestTransactionXPO transaction) where T : class
        {
            if (transaction.SerializedData == null)
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(transaction.SerializedData));
            }
            catch (Exception exception)
            {
                exception.Log();
                return null;
            }
        }
    }

    internal static class GroupIDs
    {
        public const string ZKSoftware = "ZKSoftware";
    }
}
