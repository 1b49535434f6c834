using System.Collections.Generic;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal
{
    /// <summary>
    /// The calls an upload makes on a terminal. This one takes them all and sends nothing: the
    /// dry run of an incremental upload goes through it; RealTerminal sends them.
    /// </summary>
    internal class CommonTerminal
    {
        public virtual string Name
        {
            get { return string.Empty; }
        }

        public virtual void Enable(bool enable)
        {
        }

        public virtual void RefreshData()
        {
        }

        public virtual void BeginBatchUpdate()
        {
        }

        public virtual void EndBatchUpdate()
        {
        }

        /// <summary>
        /// Makes the terminal take up the prints sent to it.
        /// </summary>
        public virtual void Restart(bool isFullUpload)
        {
        }

        public virtual void RemoveUser(User user)
        {
        }

        public virtual void AddEmpInfo(ZKDataTransaction.UserInfo userInfo)
        {
        }

        public virtual void SetUserRejims(IEnumerable<ZKDataTransaction.UserRejim> rejims)
        {
        }

        public virtual void SetUserPhotos(List<ZKDataTransaction.PhotoData> photos)
        {
        }

        public virtual void AddUserFingerPrint(DataUploaderHelper.FingerPrint fingerPrint, bool isFullUpload)
        {
        }

        public virtual void RemoveUserFingerPrint(DataUploaderHelper.FingerPrint fingerPrint, bool isFullUpload)
        {
        }

        public virtual void AddUserFaceTemplate(ZKDataTransaction.FaceTemplateData faceTemplate)
        {
        }

        public virtual void RemoveUserFaceTemplate(ZKDataTransaction.FaceTemplateData faceTemplate)
        {
        }

        public virtual void SetVremennayaZona(VremennayaZona vremennayaZona)
        {
        }

        public virtual void RemoveVremennayaZona(VremennayaZona vremennayaZona)
        {
        }

        public virtual void SetUserVremennieZoni(List<ZKDataTransaction.UserVremennieZoni> usersVremennieZoni)
        {
        }

        public virtual void RemoveUserVremennieZoni(List<ZKDataTransaction.UserVremennieZoni> usersVremennieZoni)
        {
        }
    }
}
