/*
 * Pushes a prepared change set from a data builder to a ZK terminal and records what was applied
 * back into that builder. All of the work runs inside the constructor in a fixed order: users are
 * removed, then user info, rejims, photos, fingerprints and face templates are sent, then
 * VremennayaZona entries are removed, uploaded and assigned to users. Each step opens a logger
 * operation, checks the canceler between items or batches, and calls the terminal. In most steps
 * the builder is told about the changes only after the terminal calls return. Large sets go out in
 * chunks of 500, and some chunks are wrapped in BatchUpdate, which retries when a batch fails to
 * end with a timeout code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal;

namespace TallaRen.Timex.Skuds.ZKSoftware.Commands.DataUpload
{
    /// <summary>
    /// Creating an instance performs the whole upload. The constructor does not catch anything, so
    /// an exception from one step skips every step after it.
    /// </summary>
    sealed class Uploader
    {
        private readonly CommonDataBuilder dataBuilder;
        private readonly ILogging logger;
        private readonly CommonTerminal terminal;
        private readonly ICanceler canceler;
        /// <summary>
        /// Passed through to the terminal's fingerprint add and remove calls and to Restart.
        /// </summary>
        private readonly bool isFullUpload;

        public Uploader(CommonTerminal terminal, CommonDataBuilder dataBuilder, ILogging logger, ICanceler canceler, bool isFullUpload)
        {
            this.terminal = terminal;
            this.dataBuilder = dataBuilder;
            this.logger = logger;
            this.canceler = canceler;
            this.isFullUpload = isFullUpload;

            // Users are removed before user info is sent. VremennayaZona entries are removed and
            // uploaded before UploadUsersVremennieZoni assigns them to users.
            RemoveUsers();
            UploadUsersInfo();            
            UploadUsersRejims();
            UploadUsersPhotos();
            UploadUsersFingersPrints();
            UploadUsersFacesTemplates();

            RemoveVremennieZoni();
            UploadVremennieZoni();
            UploadUsersVremennieZoni();
        }

        /// <summary>
        /// Appends the terminal name to the text, so "X" on a terminal named "Gate1" gives "X
        /// Gate1".
        /// </summary>
        private string GetOperationDesc(string operation)
        {
            return string.Format("{0} {1}", operation, terminal.Name);
        }

        private void RemoveVremennieZoni()
        {
            // The builder only learns of the removed zones if every terminal call succeeds.
            // Otherwise DataUpdater rethrows before calling updateAction.
            DataUpdater<VremennayaZona>(dataBuilder.GetVremennieZoniForRemove(), item => terminal.RemoveVremennayaZona(item),
                                        item => dataBuilder.RemoveVremennieZoniFromData(item),
                                        GetOperationDesc("Удаление временных зон"));
        }

        private void UploadUsersVremennieZoni()
        {
            logger.LogOperationStart(GetOperationDesc("Загрузка временных зон для сотрудников"), 1);
            try
            {
                List<ZKDataTransaction.UserVremennieZoni> userVremennieZoniForRemoval = new List<ZKDataTransaction.UserVremennieZoni>();
                List<ZKDataTransaction.UserVremennieZoni> userVremennieZoniForAdd = new List<ZKDataTransaction.UserVremennieZoni>();

                // Update and Add both go to the add list and are sent with SetUserVremennieZoni.
                // Any other action type matches no case and is neither sent nor reported to the
                // builder.
                foreach (var item in dataBuilder.GetUsersVremennieZoniForUpload())
                {
                    switch (item.ActionType)
                    {
                        case DataUploaderHelper.UploadActionType.Remove:
                            userVremennieZoniForRemoval.Add(item);
                            break;
                        case DataUploaderHelper.UploadActionType.Update:
                        case DataUploaderHelper.UploadActionType.Add:
                            userVremennieZoniForAdd.Add(item);
                            break;
                    }
                }

                // The list is sent in chunks of up to 500, so 1200 entries go as 500, 500 and 200,
                // with a RefreshData after each chunk. A cancellation between chunks leaves the
                // terminal partly updated and the builder untouched, because the builder update
                // comes later.
                userVremennieZoniForRemoval.Batch(500).ForEach(vzForRemove =>
                                                                {
                                                                    canceler.ThrowIfCancellationRequested();
                                                                    terminal.RemoveUserVremennieZoni(vzForRemove.ToList());
                                                                    terminal.RefreshData();
                                                                });

                userVremennieZoniForAdd.Batch(500).ForEach(vzForAdd =>
                                                            {
                                                                canceler.ThrowIfCancellationRequested();
                                                                terminal.SetUserVremennieZoni(vzForAdd.ToList());
                                                                terminal.RefreshData();
                                                            });

                // Union drops duplicate entries. The builder receives the removed and the added
                // entries together in one call.
                dataBuilder.UpdateUsersVremennieZoniData(userVremennieZoniForRemoval.Union(userVremennieZoniForAdd));

                logger.IncCounter(1);
            }
            finally
            {
                logger.LogOperationClose();
            }
        }

        private void UploadUsersFacesTemplates()
        {
            logger.LogOperationStart(GetOperationDesc("Загрузка шаблонов лиц для сотрудников"), 1);
            try
            {
                List<ZKDataTransaction.FaceTemplateData> usersWithFaceTemplateData = new List<ZKDataTransaction.FaceTemplateData>();
                foreach (var faceTemplateData in dataBuilder.GetFacesTemplatesForUpdate())
                {
                    // Enable(false) is called before every template, but Enable(true) runs only
                    // once, in finally. It runs there even when there were no templates.
                    terminal.Enable(false);
                    switch (faceTemplateData.ActionType)
                    {
                        case DataUploaderHelper.UploadActionType.Remove:
                            terminal.RemoveUserFaceTemplate(faceTemplateData);
                            break;
                        case DataUploaderHelper.UploadActionType.Update:
                        case DataUploaderHelper.UploadActionType.Add:
                            terminal.AddUserFaceTemplate(faceTemplateData);
                            break;
                    }
                    // Removed templates are recorded as well. Cancellation is checked after the
                    // terminal call, so the current template is always finished first.
                    usersWithFaceTemplateData.Add(faceTemplateData);
                    canceler.ThrowIfCancellationRequested();
                }
                dataBuilder.UpdateFacesTemlatesData(usersWithFaceTemplateData);
                // RefreshData is skipped when the builder returned no templates.
                if (usersWithFaceTemplateData.Any())
                {
                    terminal.RefreshData();
                }
                logger.IncCounter(1);
            }
            catch (Exception exception)
            {
                exception.Log();
                throw;
            }
            finally
            {
                terminal.Enable(true);
                logger.LogOperationClose();
            }
        }

        private void UploadUsersRejims()
        {
            // The list overload sends all rejims in one SetUserRejims call. An empty list returns
            // before anything is logged.
            DataUpdater(dataBuilder.GetRejimsForUpload().ToList(),
                        items => terminal.SetUserRejims(items),
                        item => dataBuilder.UpdateRejimsData(item),
                        string.Format("Загрузка режимов  {0}", terminal.Name));
        }

        private void UploadVremennieZoni()
        {
            DataUpdater<VremennayaZona>(dataBuilder.GetVremennieZoniForUpload(), item => terminal.SetVremennayaZona(item),
                                                     item => dataBuilder.AddVremennieZoniToData(item),
                                                     GetOperationDesc("Загрузка временных зон"));
        }

        private void RemoveUsers()
        {
            // Each user is removed from the terminal one by one. The builder then receives all of
            // them in one RemoveUsersFromData call.
            DataUpdater<User>(dataBuilder.GetUsersForRemove(), item => terminal.RemoveUser(item),
                              item => dataBuilder.RemoveUsersFromData(item), GetOperationDesc(ResManager.TerminalRemovingUsers));
        }

        private void UploadUsersPhotos()
        {
            // All photos are sent in a single SetUserPhotos call. The terminal is disabled for
            // that call and refreshed afterwards.
            DataUpdater<ZKDataTransaction.PhotoData>(dataBuilder.GetPhotosForUpload().ToList(), item => terminal.SetUserPhotos(item.ToList()),
                                                    item => dataBuilder.UpdatePhotosData(item),
                                                    GetOperationDesc(ResManager.Photos), refreshData: true, disableTerminal: true);
        }

        private void UploadUsersFingersPrints()
        {

            logger.LogOperationStart(GetOperationDesc("Загрузка отпечатков"), 1);
            try
            {
                List<DataUploaderHelper.FingerPrint> fingerPrintForRemove = new List<DataUploaderHelper.FingerPrint>();
                List<DataUploaderHelper.FingerPrint> fingerPrintForAdd = new List<DataUploaderHelper.FingerPrint>();

                foreach (var fingerPrint in dataBuilder.GetFingersPrintsForUpdate())
                {
                    DataUploaderHelper.UploadActionType uploadAction = fingerPrint.ActionType;
                    // An Update lands in both lists, so the old print is removed and the new one
                    // added. All removals are sent before any addition.
                    if (uploadAction == DataUploaderHelper.UploadActionType.Remove || uploadAction == DataUploaderHelper.UploadActionType.Update)
                    {
                        fingerPrintForRemove.Add(fingerPrint);
                    }

                    if (uploadAction == DataUploaderHelper.UploadActionType.Add || uploadAction == DataUploaderHelper.UploadActionType.Update)
                    {
                        fingerPrintForAdd.Add(fingerPrint);
                    }
                }

                // Each chunk of up to 500 prints runs in its own BatchUpdate. A chunk can
                // therefore be retried on its own, which repeats every removal in it.
                fingerPrintForRemove.Batch(500).ForEach(fpForRemove =>
                                                                {
                                                                    canceler.ThrowIfCancellationRequested();
                                                                    BatchUpdate(() =>
                                                                                    {
                                                                                        fpForRemove.ForEach(fp => terminal.RemoveUserFingerPrint(fp, isFullUpload));
                                                                                    });
                                                                });

                fingerPrintForAdd.Batch(500).ForEach(fpForAdd =>
                                                            {
                                                                canceler.ThrowIfCancellationRequested();
                                                                BatchUpdate(() =>
                                                                                {
                                                                                    fpForAdd.ForEach(fp => terminal.AddUserFingerPrint(fp, isFullUpload));
                                                                                });
                                                            });

                // Restart runs even when there were no fingerprint changes. It comes before the
                // builder is updated, so a failing restart leaves the builder's fingerprint data
                // unchanged.
                terminal.Restart(isFullUpload);

                dataBuilder.RemoveFingersPrintsFromData(fingerPrintForRemove);
                dataBuilder.AddFingersPrintsToData(fingerPrintForAdd);

                logger.IncCounter(1);
            }
            finally
            {
                logger.LogOperationClose();
            }
        }

        private void UploadUsersInfo()
        {
            logger.LogOperationStart(GetOperationDesc(ResManager.Export), 1);
            try
            {
                List<ZKDataTransaction.UserInfo> updatedEmps = new List<ZKDataTransaction.UserInfo>();
                List<ZKDataTransaction.UserInfo> emppsWithError = new List<ZKDataTransaction.UserInfo>();

                // Users go in chunks of 500. A TerminalException in one chunk moves that whole
                // chunk to the error list and the loop carries on. Any other exception,
                // cancellation included, ends the step.
                foreach (var batchEmps in dataBuilder.GetEmpsInfoForUpload().Batch(500).Select(item => item.ToList()))
                {
                    try
                    {
                        canceler.ThrowIfCancellationRequested();
                        BatchUpdate(() => batchEmps.ForEach(emp => terminal.AddEmpInfo(emp)));
                        updatedEmps.AddRange(batchEmps);
                    }
                    catch (TerminalException ex)
                    {
                        emppsWithError.AddRange(batchEmps);
                        ex.Log();
                    }
                }

                dataBuilder.UpdateUsersInfoData(updatedEmps);
                // Users from failed chunks are taken out of the builder's upload set. Successful
                // chunks are still recorded above.
                dataBuilder.RemoveUsersFromUsersForUpload(emppsWithError);

                logger.IncCounter(1);
            }
            finally
            {
                logger.LogOperationClose();
            }
        }


        /// <summary>
        /// Runs updater between BeginBatchUpdate and EndBatchUpdate. The end call sits in finally,
        /// so it runs even when updater throws. If EndBatchUpdate fails with the
        /// networkTimeoutErrorCode code, the whole batch, Begin plus updater, runs again. The
        /// counter goes 0→1, 1→2, 2→3, and the fourth such failure (3 &gt;= 3) is rethrown, giving
        /// at most four attempts. Any other error code is rethrown straight away and replaces an
        /// exception already thrown by updater.
        /// </summary>
        private void BatchUpdate(Action updater)
        {
            const int maxRetryNumber = 3;
            const int networkTimeoutErrorCode = -100;
            int endBatchRetryNumber = 0;
            bool result = false;
            while(!result)
            {
                try
                {
                    terminal.BeginBatchUpdate();

                    updater();
                }
                finally
                {
                    try
                    {
                        terminal.EndBatchUpdate();
                        result = true;
                    }
                    catch (TerminalException ex)
                    {
                        if (ex.Error != networkTimeoutErrorCode || endBatchRetryNumber++ >= maxRetryNumber) throw;
                        TimexLog.Application.LogError(string.Format("Провал End Batch Update. Попытка  {0}", endBatchRetryNumber));
                    }
                }
            }
        }

        /// <summary>
        /// List overload. An empty list returns without logging. Otherwise the whole list goes to
        /// terminalAction in one call, optionally inside BatchUpdate, and then to updateAction. Any
        /// exception is logged and rethrown, and the terminal is re-enabled only if it was disabled
        /// here.
        /// </summary>
        private void DataUpdater<T>(List<T> infoForUpdate, Action<IEnumerable<T>> terminalAction,
            Action<IEnumerable<T>> updateAction, string operationDesc, bool batchUpdate = false, bool refreshData = false, bool disableTerminal = false)
        {
            if (!infoForUpdate.Any())  return;
            logger.LogOperationStart(operationDesc, 1);
            try
            {
                canceler.ThrowIfCancellationRequested();
                if (disableTerminal)
                {
                    terminal.Enable(false);
                }
                if (batchUpdate)
                {
                    BatchUpdate(() => terminalAction.Invoke(infoForUpdate));
                }
                else
                { 
                    terminalAction.Invoke(infoForUpdate);
                }
                updateAction.Invoke(infoForUpdate);
                if (refreshData)
                {
                    terminal.RefreshData();
                }
                logger.IncCounter(1);
            }
            catch (Exception exception)
            {
                exception.Log();
                throw;
            }
            finally
            {
                if (disableTerminal)
                {
                    terminal.Enable(true);
                }
                logger.LogOperationClose();
            }
        }

        /// <summary>
        /// Per-item overload. The sequence is enumerated once, and the canceler is checked before
        /// each item. Unlike the list overload, it logs the operation and calls updateAction even
        /// when there are no items.
        /// </summary>
        private void DataUpdater<T>(IEnumerable<T> infoForUpdate,  Action<T> terminalAction,
            Action<IEnumerable<T>> updateAction, string operationDesc, bool batchUpdate = false, bool refreshData = false, bool disableTerminal = false)
        {
            logger.LogOperationStart(operationDesc, 1);
            var updatedData = new List<T>();
            try
            {
                if (disableTerminal)
                {
                    terminal.Enable(false);
                }
                foreach (var item in infoForUpdate)
                {
                    canceler.ThrowIfCancellationRequested();
                    if (!batchUpdate)
                    {
                        terminalAction.Invoke(item);
                    }
                    updatedData.Add(item);
                }
                
                // In batch mode nothing reaches the terminal until enumeration ends, so a
                // cancellation during collection sends nothing at all.
                if (updatedData.Any() && batchUpdate)
                {
                    BatchUpdate(() => updatedData.ForEach(terminalAction));
                }  
                updateAction.Invoke(updatedData);
                if (updatedData.Any() && refreshData)
                {
                    terminal.RefreshData();
                }
                logger.IncCounter(1);
            }
            catch (Exception exception)
            {
                exception.Log();
                throw;
            }
            finally
            {
                if (disableTerminal)
                {
                    terminal.Enable(true);
                }
                logger.LogOperationClose();
            }
        }
     }
}
