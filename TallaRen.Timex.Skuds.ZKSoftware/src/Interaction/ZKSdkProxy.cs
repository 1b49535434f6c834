/*
 * Wraps a ZK device SDK object behind IRemoteZKSdk and zkemkeeper.IZKEM. The constructor builds an
 * operations strategy from the work mode and command list, stores the timeout and name, then calls
 * RecreateSdk. Properties read and write remoteSdk directly, while method calls are passed through
 * strategy.Execute together with the method's name. Dispose calls ReleaseSdk.
 */
using System;
using System.Collections.Generic;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    internal sealed partial class ZKSdkProxy : IRemoteZKSdk, zkemkeeper.IZKEM, IDisposable
    {
        readonly string name;

        /// <summary>
        /// Created once in the constructor. The two card-number calls wrap their SDK call in its
        /// Execute and pass the method name as a string.
        /// </summary>
        readonly IOperationsStrategy strategy;

        readonly int? timeout;

        /// <summary>
        /// Unlike the fields above, this one is not readonly, so it can be replaced after
        /// construction. Every property and call dereferences it, so it must be non-null before
        /// use.
        /// </summary>
        IRemoteZKSdk remoteSdk;

        public ZKSdkProxy(StrategyFactory.OperationsWorkMode workMode, IEnumerable<string> commandsForLog, int? timeout, string name)
        {
            strategy = StrategyFactory.CreateStrategy(workMode, commandsForLog);
            this.timeout = timeout;
            this.name = name;
            RecreateSdk();
        }

        public void Dispose()
        {
            ReleaseSdk();
        }

        /// <summary>
        /// This and the other properties forward straight to remoteSdk without going through
        /// strategy.Execute.
        /// </summary>
        public bool ReadMark
        {
            get { return remoteSdk.ReadMark; }
            set { remoteSdk.ReadMark = value; }
        }

        public int CommPort
        {
            get { return remoteSdk.CommPort; }
            set { remoteSdk.CommPort = value; }
        }

        public int ConvertBIG5
        {
            get { return remoteSdk.ConvertBIG5; }
            set { remoteSdk.ConvertBIG5 = value; }
        }

        public int BASE64
        {
            get { return remoteSdk.BASE64; }
            set { remoteSdk.BASE64 = value; }
        }

        public uint PIN2
        {
            get { return remoteSdk.PIN2; }
            set { remoteSdk.PIN2 = value; }
        }

        public int AccGroup
        {
            get { return remoteSdk.AccGroup; }
            set { remoteSdk.AccGroup = value; }
        }

        public int PINWidth
        {
            get { return remoteSdk.PINWidth; }
        }

        public int MachineNumber
        {
            get { return remoteSdk.MachineNumber; }
            set { remoteSdk.MachineNumber = value; }
        }

        public int SSRPin
        {
            get { return remoteSdk.SSRPin; }
        }

        public int PullMode
        {
            get { return remoteSdk.PullMode; }
            set { remoteSdk.PullMode = value; }
        }

        public bool GetHIDEventCardNumAsStr(out string strHIDEventCardNum)
        {
            // A C# lambda cannot assign an out parameter, so the result goes into a local first
            // and is copied out after Execute returns. The value stays null if the lambda never
            // runs.
            string cardNumber = null;
            var result = strategy.Execute<bool>(() => remoteSdk.GetHIDEventCardNumAsStr(out cardNumber), "GetHIDEventCardNumAsStr");
            strHIDEventCardNum = cardNumber;
            return result;
        }

        public bool GetStrCardNumber(out string ACardNumber)
        {
            // Uses the same local-capture pattern as GetHIDEventCardNumAsStr, for the same reason.
            string cardNumber = null;
            var result = strategy.Execute<bool>(() => remoteSdk.GetStrCardNumber(out cardNumber), "GetStrCardNumber");
            ACardNumber = cardNumber;
            return result;
        }
    }
}
