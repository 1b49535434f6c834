/*
 * Holds the report settings as observable properties: each setter stores its value and raises
 * PropertyChanged only when the value really changes, so a bound view updates only on real
 * changes. GetFilePath builds the report's output path from the current values.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace TallaRen.Timex.ReportForRALSATRA
{
    [JsonObject]
    public sealed class Settings : INotifyPropertyChanged
    {
        private string branchOfficeCode;
        private bool createZip;
        private string folder;
        private string skudNumber;
        private string zipPassword;

        public Settings()
        {
            // A new instance starts with branch code "0000". The other strings start null and
            // CreateZip starts false.
            BranchOfficeCode = "0000";
        }

        public string BranchOfficeCode
        {
            get { return branchOfficeCode; }
            set
            {
                // Returning early on an equal value keeps listeners from getting an event for an
                // assignment that changed nothing.
                if (branchOfficeCode == value)
                {
                    return;
                }

                branchOfficeCode = value;
                OnPropertyChanged();
            }
        }

        public string SkudNumber
        {
            get { return skudNumber; }
            set
            {
                if (skudNumber == value)
                {
                    return;
                }

                skudNumber = value;
                OnPropertyChanged();
            }
        }

        public string Folder
        {
            get { return folder; }
            set
            {
                if (folder == value)
                {
                    return;
                }

                folder = value;
                OnPropertyChanged();
            }
        }

        public bool CreateZip
        {
            get { return createZip; }
            set
            {
                if (createZip == value)
                {
                    return;
                }

                createZip = value;
                OnPropertyChanged();
            }
        }

        public string ZipPassword
        {
            get { return zipPassword; }
            set
            {
                if (zipPassword == value)
                {
                    return;
                }

                zipPassword = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Builds Folder/date_branch_number.ext, where the date comes from the yyyyMMdd format. For
        /// example, Folder "out", branch "0000" and SkudNumber "7" give out/…_0000_7.txt. When
        /// CreateZip is true, "zip" replaces the extension argument. A null SkudNumber leaves an
        /// empty last part, and a null Folder makes Path.Combine throw.
        /// </summary>
        internal string GetFilePath(System.DateTime dateTime, string extension = "txt")
        {
            return string.Format("{0}.{1}",
                Path.Combine(Folder, string.Join("_", dateTime.ToString("yyyyMMdd"), BranchOfficeCode, SkudNumber)), CreateZip ? "zip" : extension);
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter calls this method
        /// with no argument.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
