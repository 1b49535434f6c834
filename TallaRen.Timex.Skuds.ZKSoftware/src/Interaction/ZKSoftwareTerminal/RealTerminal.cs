/*
 * Carries out the upload calls of CommonTerminal on a connected NativeTerminal, passing each SDK
 * result to its Check so that any refused call stops the upload with a TerminalException. Restart
 * either refreshes the terminal's data or restarts it and reconnects the same NativeTerminal.
 * Photos are written as JPEG files in a temporary directory and sent one by one. Removing a time
 * zone rewrites it with all zeros, and removing a user's zones writes an empty zone string.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using zkemkeeper;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal
{
    /// <summary>
    /// Sends an upload's calls to the terminal.
    /// </summary>
    internal sealed class RealTerminal : CommonTerminal
    {
        /// <summary>
        /// Used both when a face template is added and when it is removed, so each user has one
        /// face slot here.
        /// </summary>
        private const int FaceIndex = 0;

        private const int BatchUpdateFlag = 1;

        private const int M = NativeTerminal.MachineNumber;

        /// <summary>
        /// Owns no connection of its own: every call uses this object's Sdk, which stays valid
        /// after Restart reconnects it.
        /// </summary>
        private readonly NativeTerminal nativeTerminal;
        private readonly Device1XPO terminal;

        public RealTerminal(NativeTerminal nativeTerminal, Device1XPO terminal)
        {
            this.nativeTerminal = nativeTerminal;
            this.terminal = terminal;
        }

        public override string Name
        {
            get { return terminal.Name; }
        }

        private IZKEM Sdk
        {
            get { return nativeTerminal.Sdk; }
        }

        public override void Enable(bool enable)
        {
            nativeTerminal.Check(Sdk.EnableDevice(M, enable), "EnableDevice");
        }

        public override void RefreshData()
        {
            nativeTerminal.Check(Sdk.RefreshData(M), "RefreshData");
        }

        public override void BeginBatchUpdate()
        {
            nativeTerminal.Check(Sdk.BeginBatchUpdate(M, BatchUpdateFlag), "BeginBatchUpdate");
        }

        public override void EndBatchUpdate()
        {
            // Closes the batch that BeginBatchUpdate opened; a failure throws like any other call.
            nativeTerminal.Check(Sdk.BatchUpdate(M), "BatchUpdate");
        }

        /// <summary>
        /// After a full upload the terminal restarts to load all its prints anew, and is connected
        /// again; else refreshing its data is enough.
        /// </summary>
        public override void Restart(bool isFullUpload)
        {
            if (!isFullUpload)
            {
                RefreshData();
                return;
            }

            // The restart drops the connection, so the terminal is disconnected and connected
            // again; if reconnecting fails, Connect throws a TerminalException.
            nativeTerminal.Check(Sdk.RestartDevice(M), "RestartDevice");
            nativeTerminal.Disconnect();
            nativeTerminal.Connect();
        }

        public override void RemoveUser(User user)
        {
            nativeTerminal.RemoveUserFromTerminal(user);
        }

        /// <summary>
        /// The card goes with the user info that follows it.
        /// </summary>
        public override void AddEmpInfo(ZKDataTransaction.UserInfo userInfo)
        {
            // The result of this call is not checked, so only SSR_SetUserInfo can throw here.
            Sdk.set_STR_CardNumber(0, userInfo.CardNumber);
            nativeTerminal.Check(Sdk.SSR_SetUserInfo(M, userInfo.Pin.ToString(), userInfo.Name, userInfo.Password, userInfo.Privilege, userInfo.Enabled), "SSR_SetUserInfo");
        }

        public override void SetUserRejims(IEnumerable<ZKDataTransaction.UserRejim> rejims)
        {
            // One 4-byte buffer is shared by every call in the loop, passed by reference through
            // its first element.
            var reserved = new byte[4];
            foreach (var rejim in rejims)
            {
                nativeTerminal.Check(Sdk.SetUserInfoEx(M, rejim.Pin, rejim.VerifyStyle, ref reserved[0]), "SetUserInfoEx");
            }
        }

        /// <summary>
        /// Each photo goes as a JPEG file named after the user's pin. A photo taken off an
        /// employee stays on the terminal until the user leaves it: the SDK has no call to remove
        /// one.
        /// </summary>
        public override void SetUserPhotos(List<ZKDataTransaction.PhotoData> photos)
        {
            // A new, randomly named directory for each call, so pin-named files cannot clash; the
            // finally deletes it with its files even when a send throws.
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            try
            {
                // Only photos marked Add or Update are sent; photos marked Remove are skipped.
                foreach (var photo in photos.Where(item => item.ActionType != DataUploaderHelper.UploadActionType.Remove))
                {
                    // Pin 42 gives the file "42.jpg", the name by which the terminal links the
                    // photo to the user.
                    var file = Path.Combine(directory.FullName, photo.Pin + ".jpg");
                    // The stored picture bytes are decoded and saved again as JPEG; the image is
                    // disposed before the file is sent.
                    using (var image = photo.Photo.ByteArrayToImage())
                    {
                        image.Save(file, ImageFormat.Jpeg);
                    }

                    nativeTerminal.Check(Sdk.SendFile(M, file), "SendFile");
                }
            }
            finally
            {
                directory.Delete(true);
            }
        }

        /// <summary>
        /// A full upload starts from an emptied terminal; prints are sent the same way in both.
        /// </summary>
        public override void AddUserFingerPrint(DataUploaderHelper.FingerPrint fingerPrint, bool isFullUpload)
        {
            nativeTerminal.Check(Sdk.SSR_SetUserTmpStr(M, fingerPrint.Pin.ToString(), fingerPrint.Index, fingerPrint.Template), "SSR_SetUserTmpStr");
        }

        public override void RemoveUserFingerPrint(DataUploaderHelper.FingerPrint fingerPrint, bool isFullUpload)
        {
            nativeTerminal.Check(Sdk.SSR_DelUserTmpExt(M, fingerPrint.Pin.ToString(), fingerPrint.Index), "SSR_DelUserTmpExt");
        }

        public override void AddUserFaceTemplate(ZKDataTransaction.FaceTemplateData faceTemplate)
        {
            // The template's string length is passed as its size.
            nativeTerminal.Check(Sdk.SetUserFaceStr(M, faceTemplate.Pin.ToString(), FaceIndex, faceTemplate.Template, faceTemplate.Template.Length), "SetUserFaceStr");
        }

        public override void RemoveUserFaceTemplate(ZKDataTransaction.FaceTemplateData faceTemplate)
        {
            nativeTerminal.Check(Sdk.DelUserFace(M, faceTemplate.Pin.ToString(), FaceIndex), "DelUserFace");
        }

        public override void SetVremennayaZona(VremennayaZona vremennayaZona)
        {
            nativeTerminal.Check(Sdk.SetTZInfo(M, vremennayaZona.Id, vremennayaZona.Intervals), "SetTZInfo");
        }

        /// <summary>
        /// A zone closed on every day is no zone.
        /// </summary>
        public override void RemoveVremennayaZona(VremennayaZona vremennayaZona)
        {
            // The zone keeps its Id and its Intervals length, but every character becomes '0'; for
            // example, 56 characters of intervals become 56 zeros.
            nativeTerminal.Check(Sdk.SetTZInfo(M, vremennayaZona.Id, new string('0', vremennayaZona.Intervals.Length)), "SetTZInfo");
        }

        public override void SetUserVremennieZoni(List<ZKDataTransaction.UserVremennieZoni> usersVremennieZoni)
        {
            // The user's zone ids are joined with ":", so [1, 3] becomes "1:3"; an empty list
            // writes "", the same value that RemoveUserVremennieZoni writes.
            usersVremennieZoni.ForEach(item => nativeTerminal.Check(Sdk.SSR_SetUserTZStr(M, item.Pin.ToString(), string.Join(":", item.VremennieZoni)), "SSR_SetUserTZStr"));
        }

        public override void RemoveUserVremennieZoni(List<ZKDataTransaction.UserVremennieZoni> usersVremennieZoni)
        {
            // Writing an empty zone string takes every time zone away from the user.
            usersVremennieZoni.ForEach(item => nativeTerminal.Check(Sdk.SSR_SetUserTZStr(M, item.Pin.ToString(), string.Empty), "SSR_SetUserTZStr"));
        }
    }
}
