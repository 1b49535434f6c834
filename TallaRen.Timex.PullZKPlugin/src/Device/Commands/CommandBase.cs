using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using TallaRen.Timex.PullZKPlugin.Sdk;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.PullZKPlugin.Device.Commands
{
    /// <summary>
    /// A command of the legacy command API. The panel's own command format is not in the product,
    /// so each command is carried out through the PullSDK session that Device opened for the
    /// address (Device.GetSession); its result is the panel's answer, empty when it failed.
    /// </summary>
    internal interface ICommand
    {
        byte[] ProcessData();

        bool ShouldBeLogged();
    }

    /// <summary>
    /// Where the messages and errors of an upload go.
    /// </summary>
    internal interface IContext
    {
        void SetError(string message);

        void SetMessage(string message);
    }

    internal abstract class CommandBase : ICommand
    {
        protected CommandBase(string ip, int port)
        {
            this.Ip = ip;
            this.Port = port;
        }

        public string Ip { get; }

        public int Port { get; }

        /// <summary>
        /// The answer of the last ProcessData; null before it ran.
        /// </summary>
        [JsonIgnore]
        public byte[] ManualResult { get; private set; }

        public byte[] ProcessData()
        {
            var session = Device.GetSession(this.Ip, this.Port);
            this.ManualResult = this.Execute(session.Item1, session.Item2);
            return this.ManualResult;
        }

        public virtual bool ShouldBeLogged()
        {
            return false;
        }

        /// <summary>
        /// Reports a command that got no answer to the context and throws.
        /// </summary>
        public void ThrowIfNecessary(IContext context)
        {
            if (this.ManualResult != null && this.ManualResult.Length > 0)
            {
                return;
            }

            var message = $"{this.GetType().Name} to {this.Ip}:{this.Port} got no answer";
            context.SetError(message);
            throw new InvalidOperationException(message);
        }

        protected abstract byte[] Execute(IPullSdk sdk, int handle);

        protected static Dictionary<string, string> ReadParameters(IPullSdk sdk, int handle, IEnumerable<string> names)
        {
            return Device.ReadParameters(sdk, handle, names);
        }

        protected static byte[] Answer(int ret)
        {
            SdkCommon.CheckRet(ret);
            return BitConverter.GetBytes(ret);
        }
    }

    /// <summary>
    /// The log of the commands, in the application's log.
    /// </summary>
    internal static class Journal
    {
        public static void LogEvent(string message)
        {
            TimexLog.Application.LogMessage(message);
        }

        public static void LogDebug(string message)
        {
            TimexLog.Application.LogText("Debug", message);
        }
    }
}
