/*
 * Holds the import options as flags and event-range values, each exposed through a property that
 * raises PropertyChanged only when its value actually changes. The flags choose what to bring in
 * (posts, departments, companies, employees, photos, events and registration points) and whether
 * to overwrite the company structure. ImportEventsMode, ImportEventsFrom and
 * ImportEventsOverLastDays describe the event range. Unlike ElementSettings, it carries no JSON
 * attributes and no method that reloads it, so values change through the setters.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace TallaRen.Timex.LenelPlugin.ExternalSystem.Settings
{
    sealed class ImportSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Fields start at their type defaults: each flag is false except checkPhotoSize,
        /// importEventsFrom is DateTime.MinValue, importEventsMode is BeginDate and
        /// importEventsOverLastDays is 0.
        /// </summary>
        private bool importCompanies;
        private bool importDepartments;
        private bool importEmployees;
        private bool importEvents;
        private System.DateTime importEventsFrom;
        private EImportEventsMode importEventsMode;
        private int importEventsOverLastDays;
        private bool importPhotos;
        private bool importPosts;
        private bool importRegistrationPoints;
        private bool overwriteCompanyStructure;

        /// <summary>
        /// Each setter returns early on an equal value, so listeners get no event for a redundant
        /// assignment; the property name comes from CallerMemberName.
        /// </summary>
        public bool ImportPosts
        {
            get { return importPosts; }

            set {
                if (importPosts == value)
                {
                    return;
                }

                importPosts = value;
                OnPropertyChanged();
            }
        }

        public bool ImportDepartments
        {
            get { return importDepartments; }

            set {
                if (importDepartments == value)
                {
                    return;
                }

                importDepartments = value;
                OnPropertyChanged();
            }
        }

        public bool ImportCompanies
        {
            get { return importCompanies; }

            set {
                if (importCompanies == value)
                {
                    return;
                }

                importCompanies = value;
                OnPropertyChanged();
            }
        }

        public bool OverwriteCompanyStructure
        {
            get { return overwriteCompanyStructure; }

            set {
                if (overwriteCompanyStructure == value)
                {
                    return;
                }

                overwriteCompanyStructure = value;
                OnPropertyChanged();
            }
        }

        public bool ImportEmployees
        {
            get { return importEmployees; }

            set {
                if (importEmployees == value)
                {
                    return;
                }

                importEmployees = value;
                OnPropertyChanged();
            }
        }

        public bool ImportPhotos
        {
            get { return importPhotos; }

            set {
                if (importPhotos == value)
                {
                    return;
                }

                importPhotos = value;
                OnPropertyChanged();
            }
        }

        public bool ImportEvents
        {
            get { return importEvents; }

            set {
                if (importEvents == value)
                {
                    return;
                }

                importEvents = value;
                OnPropertyChanged();
            }
        }

        public bool ImportRegistrationPoints
        {
            get { return importRegistrationPoints; }

            set {
                if (importRegistrationPoints == value)
                {
                    return;
                }

                importRegistrationPoints = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so replacing a local time with a UTC
        /// time of the same ticks counts as no change, and the stored Kind stays as it was.
        /// </summary>
        public System.DateTime ImportEventsFrom
        {
            get { return importEventsFrom; }

            set {
                if (importEventsFrom == value)
                {
                    return;
                }

                importEventsFrom = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The mode is stored apart from ImportEventsFrom and ImportEventsOverLastDays; switching
        /// modes neither clears nor checks those two values.
        /// </summary>
        public EImportEventsMode ImportEventsMode
        {
            get { return importEventsMode; }

            set {
                if (importEventsMode == value)
                {
                    return;
                }

                importEventsMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// There is no range check, so zero or negative day counts are stored as given.
        /// </summary>
        public int ImportEventsOverLastDays
        {
            get { return importEventsOverLastDays; }

            set {
                if (importEventsOverLastDays == value)
                {
                    return;
                }

                importEventsOverLastDays = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// It is initialized to true, the only option in this class that is on for a new instance.
        /// </summary>
        private bool checkPhotoSize = true;
        public bool CheckPhotoSize
        {
            get { return checkPhotoSize; }

            set {
                if (checkPhotoSize == value)
                {
                    return;
                }

                checkPhotoSize = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run synchronously on the thread that called the setter, before the setter
        /// returns.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

      	#region Parametres types

        /// <summary>
        /// BeginDate is 0, so a new instance starts in that mode.
        /// </summary>
        internal enum EImportEventsMode { BeginDate, LastDays, OnlyNew }

        #endregion
    }
}
