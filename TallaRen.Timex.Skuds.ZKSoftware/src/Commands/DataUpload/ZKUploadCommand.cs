/*
 * Runs the ZK upload command: it chooses between a full and an incremental upload, drives
 * Uploader, and stores the builder's serialized data on the terminal's latest transaction. A full
 * upload marks the transaction begun, clears the terminal's users, and uploads everything from a
 * fresh DataBuilder. The incremental path first runs Uploader against a plain CommonTerminal over
 * a DataBuilderCache built from a clone of the stored data. It then gives the builder the stored
 * data, marks the transaction begun and uploads to the real terminal. The connection is opened and
 * closed here only when the manager does not provide one.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Skuds.Common;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal;

namespace TallaRen.Timex.Skuds.ZKSoftware.Commands.DataUpload
{
    sealed class ZKUploadCommand : ZKCommand
    {
        public ZKUploadCommand(ICanceler canceler)
            : base(canceler)
        {
        }

        /// <summary>
        /// The getter is private, so only this command reads the mode a caller sets.
        /// </summary>
        public bool ModeOfFullUpload
        {
            private get;
            set;
        }

        protected override string GroupID
        {
            get { return GroupIDs.ZKSoftware; }
        }

        protected override string NameID
        {
            get { return "UploadData"; }
        }

        /// <summary>
        /// Uploader does its work in its constructor, so the data is saved only if every upload
        /// step finishes without an exception.
        /// </summary>
        private void UploadAndSaveData(CommonDataBuilder dataBuilder, bool isFullUpload)
        {
            new Uploader(
                new RealTerminal(NativeTerminal, Terminal), dataBuilder, 
                LoggerManager, Canceler, isFullUpload);

            ScudStatic.SetData(Terminal.LatestDataTransaction, dataBuilder.GetSerializedData(), UnitOfWork);
        }

        private void FullUpload()
        {
            TimexLog.Application.LogMessage("Полная отправка данных");

            ScudStatic.SetBegin(Terminal.LatestDataTransaction, UnitOfWork);

            // These three device types are cleared with one ClearUserData call. Other terminals
            // have each downloaded user removed one at a time.
            if (Terminal.TypeInfo.Is(DeviceTypeInfo1XPO.eNames.Inbio, DeviceTypeInfo1XPO.eNames.nBio, DeviceTypeInfo1XPO.eNames.Iface))
            {
                NativeTerminal.ClearUserData();
            }
            else
            {
                DownloadUsersFromTerminal().ForEach(NativeTerminal.RemoveUserFromTerminal);
            }

            UploadAndSaveData(new DataBuilder(new ZKDataTransaction(), Terminal), true);
        }

        protected override void ZKInnerExecute()
        {
            if (!ManagerProvideConnection) ConnectToTerminalAndSetState();

            try
            {
                var deserializedData = ScudStatic.GetDeserializedData<ZKDataTransaction>(Terminal.LatestDataTransaction);
                // A full upload is done when it is requested, when the last transaction did not
                // succeed, or when no stored data can be read.
                if (ModeOfFullUpload || !Terminal.LatestDataTransaction.WasTransactionSucceeded || deserializedData == null)
                {
                    FullUpload();
                }
                else
                {
                    // The first pass works on deserializedData.Clone(). SetData below hands the
                    // builder the uncloned deserializedData before the real upload.
                    var dataBuilder = new DataBuilderCache(deserializedData.Clone(), Terminal);

                    new Uploader(
                        new CommonTerminal(), dataBuilder,
                        new LoggerManager() { SkipLogToFile = true },
                        Canceler, false);
                    
                    dataBuilder.SetData(deserializedData);

                    // The transaction is marked begun only after the first pass and just before
                    // the real upload.
                    ScudStatic.SetBegin(Terminal.LatestDataTransaction, UnitOfWork);

                    UploadAndSaveData(dataBuilder, false);
                }
            }
            finally
            {
                if (!ManagerProvideConnection)
                {
                    NativeTerminal.Disconnect();
                }
            }
        }

        private IEnumerable<User> DownloadUsersFromTerminal()
        {
            LoggerManager.LogOperationStart(ResManager.DownloadData + " " + Terminal.Name, 1);

            try
            {
                // An nBio terminal that reports zero users gets an empty dictionary without
                // DownloadAllUsers being called.
                var users =
                    Terminal.TypeInfo.Is(DeviceTypeInfo1XPO.eNames.nBio) &&
                    NativeTerminal.UserCount == 0
                        ? new Dictionary<int, User>()
                        : NativeTerminal.DownloadAllUsers();

                TimexLog.Application.LogMessage(ResManager.Sotrudniki + ": " + users.Count);

                LoggerManager.IncCounter(1);

                return new List<User>(users.Values);
            }
            finally
            {
                LoggerManager.LogOperationClose();
            }
        }
    }
}
