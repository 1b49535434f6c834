namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// The texts of the rule-engine plugins' settings screens (016).
    /// </summary>
    public partial class ResManager
    {
        public static string SelectAll => GetString(nameof(SelectAll));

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
    }
}
