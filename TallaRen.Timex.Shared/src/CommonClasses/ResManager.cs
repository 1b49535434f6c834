/*
 * Looks up the product's localized texts by key through the Strings resource manager, reading the
 * calling thread's current UI culture on every call. Each named property passes its own name,
 * through nameof, to GetString, so the properties mirror keys in the resource files. Nothing is
 * cached, so a change of CurrentUICulture shows on the next read. A key found in no resource set
 * gives null, which RepositoreFactory.EmumToNamedList replaces by the enum value's name.
 */
using System.Globalization;
using TallaRen.Timex.Shared.Resources;

namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// The product's texts in the current UI language (LocalCulture), by the names the code uses.
    /// </summary>
    public class ResManager
    {
        /// <summary>
        /// The text of that name, or null when there is none.
        /// </summary>
        public static string GetString(string name)
        {
            // ResourceManager falls back from the specific culture to its parent and then to the
            // neutral Strings.resx, so a text missing for de-DE is taken from de and then from the
            // default set. Only a name found in none of them yields null.
            return Strings.ResourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// nameof ties the key to the property name: renaming a property without renaming its
        /// resource entry makes it return null rather than fail at compile time.
        /// </summary>
        public static string No => GetString(nameof(No));

        public static string Yes => GetString(nameof(Yes));

        public static string PoleNeMojetBitPustim => GetString(nameof(PoleNeMojetBitPustim));

        public static string DublicateName => GetString(nameof(DublicateName));

        public static string CardNumberIsNotSupportedByZK => GetString(nameof(CardNumberIsNotSupportedByZK));

        public static string IdentifierIsNotSupportedByLegacyGuardTours => GetString(nameof(IdentifierIsNotSupportedByLegacyGuardTours));

        public static string InvalidDomainName => GetString(nameof(InvalidDomainName));

        public static string Korrektirovka => GetString(nameof(Korrektirovka));

        public static string Uvolen => GetString(nameof(Uvolen));

        public static string IstekSrokDeistviaKarti => GetString(nameof(IstekSrokDeistviaKarti));

        public static string SrokDeistviaKartiIstekaet => GetString(nameof(SrokDeistviaKartiIstekaet));

        public static string Number => GetString(nameof(Number));

        public static string PunktDostupa => GetString(nameof(PunktDostupa));

        public static string GuardTourDevice => GetString(nameof(GuardTourDevice));

        public static string Photo => GetString(nameof(Photo));

        public static string BadgeTextField => GetString(nameof(BadgeTextField));

        public static string Rectangle => GetString(nameof(Rectangle));

        public static string BadgeLine => GetString(nameof(BadgeLine));

        public static string BadgeLable => GetString(nameof(BadgeLable));

        /// <summary>
        /// Texts come in the UI culture of the thread that reads them, so a message built on a
        /// background thread whose CurrentUICulture differs from the UI thread's comes out in that
        /// thread's language.
        /// </summary>
        public static string ConnectFailed => GetString(nameof(ConnectFailed));

        public static string UploadData => GetString(nameof(UploadData));

        public static string ExceededMaxLengthOfEmpPassword => GetString(nameof(ExceededMaxLengthOfEmpPassword));

        public static string DeviceMode => GetString(nameof(DeviceMode));

        public static string Nazvanie => GetString(nameof(Nazvanie));

        /// <summary>
        /// Within this class the simple name Type binds to this string property, so any use of
        /// System.Type inside ResManager has to be written fully qualified.
        /// </summary>
        public static string Type => GetString(nameof(Type));

        public static string SystemInformation => GetString(nameof(SystemInformation));

        public static string ShouldMove => GetString(nameof(ShouldMove));

        public static string Finger => GetString(nameof(Finger));

        public static string Up => GetString(nameof(Up));

        public static string Down => GetString(nameof(Down));

        public static string Left => GetString(nameof(Left));

        public static string Rigth => GetString(nameof(Rigth));

        public static string ScanPrijmiteSilnee => GetString(nameof(ScanPrijmiteSilnee));

        public static string ShouldRemove => GetString(nameof(ShouldRemove));

        /// <summary>
        /// Like every property here, this runs a resource lookup on each access, so code that reads
        /// it in a loop pays that cost on every pass.
        /// </summary>
        public static string Success => GetString(nameof(Success));

        // The texts of the rule-engine plugins' settings screens (016).
        public static string SelectAll => GetString(nameof(SelectAll));

        /// <summary>
        /// Two properties cannot share a name, so a text reused by several plugins is one property
        /// and one resource entry, whichever group it is listed under.
        /// </summary>
        public static string ClearAll => GetString(nameof(ClearAll));

        public static string Main => GetString(nameof(Main));

        public static string Selection => GetString(nameof(Selection));

        public static string EmployeesFilter => GetString(nameof(EmployeesFilter));

        public static string AreasFilter => GetString(nameof(AreasFilter));

        public static string EmployeeFromTrigger => GetString(nameof(EmployeeFromTrigger));

        public static string AccessLevels => GetString(nameof(AccessLevels));

        public static string CardDates => GetString(nameof(CardDates));

        public static string KeepCardDates => GetString(nameof(KeepCardDates));

        public static string SetCardDates => GetString(nameof(SetCardDates));

        public static string StartDate => GetString(nameof(StartDate));

        public static string EndDate => GetString(nameof(EndDate));

        public static string CountFromFirstEvent => GetString(nameof(CountFromFirstEvent));

        public static string AreaTimeLimit => GetString(nameof(AreaTimeLimit));

        public static string Workstations => GetString(nameof(Workstations));

        public static string Cameras => GetString(nameof(Cameras));

        public static string OperationSettings => GetString(nameof(OperationSettings));

        public static string Tip => GetString(nameof(Tip));

        // The texts of the Melradex controller plugin (011).
        public static string ExitButton => GetString(nameof(ExitButton));

        public static string DoorSensor => GetString(nameof(DoorSensor));

        public static string Input => GetString(nameof(Input));

        public static string Lock => GetString(nameof(Lock));

        public static string Output => GetString(nameof(Output));

        public static string Reader => GetString(nameof(Reader));

        public static string RegistrationPoint => GetString(nameof(RegistrationPoint));

        public static string NotRelevantBootloaderVersion => GetString(nameof(NotRelevantBootloaderVersion));

        public static string FirmwareUpdateFail => GetString(nameof(FirmwareUpdateFail));

        public static string DuplicatedNumbersDetected => GetString(nameof(DuplicatedNumbersDetected));

        public static string ValueCantBeEmpty => GetString(nameof(ValueCantBeEmpty));

        public static string HardwareAddress => GetString(nameof(HardwareAddress));

        public static string IP => GetString(nameof(IP));

        public static string Port => GetString(nameof(Port));

        public static string KluchSvyazi => GetString(nameof(KluchSvyazi));

        public static string InvalidPort => GetString(nameof(InvalidPort));

        public static string InvalidPassword => GetString(nameof(InvalidPassword));

        public static string InvalidValue => GetString(nameof(InvalidValue));

        // The texts of the database toolset and its patch (015, 017).
        public static string OperationIsDone => GetString(nameof(OperationIsDone));

        /// <summary>
        /// The key is the full property name, however long. The resource entry must carry exactly
        /// this spelling, since ResourceManager matches names case-sensitively unless IgnoreCase is
        /// set.
        /// </summary>
        public static string TSVProcesseVipolneniaVozniklaOshibka => GetString(nameof(TSVProcesseVipolneniaVozniklaOshibka));

        // Texts of the upload to ZK terminals.
        public static string DownloadData => GetString(nameof(DownloadData));

        public static string Sotrudniki => GetString(nameof(Sotrudniki));

        public static string TerminalRemovingUsers => GetString(nameof(TerminalRemovingUsers));

        public static string Photos => GetString(nameof(Photos));

        /// <summary>
        /// Adding a text means adding a resource entry and, for typed access, a property like this
        /// one; GetString can also be called directly with the key.
        /// </summary>
        public static string Export => GetString(nameof(Export));
    }
}
