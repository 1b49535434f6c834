using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// A value offered in a lookup editor and its text: the editors show RecName and keep RecType.
    /// </summary>
    public sealed class NamedRecord<T>
    {
        public NamedRecord(T recType, string recName)
        {
            this.RecType = recType;
            this.RecName = recName;
        }

        public T RecType { get; }

        public string RecName { get; }
    }

    /// <summary>
    /// The lists that the settings editors offer, with their texts in the current language (a value
    /// without a text shows its name).
    /// </summary>
    public static class RepositoreFactory
    {
        public static List<NamedRecord<T>> EmumToNamedList<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(item => new NamedRecord<T>(item, ResManager.GetString(item.ToString()) ?? item.ToString())).ToList();
        }

        public static List<NamedRecord<BaudRate>> GetBaudRatesList() =>
            Enum.GetValues(typeof(BaudRate)).Cast<BaudRate>().Select(item => new NamedRecord<BaudRate>(item, ((int)item).ToString())).ToList();

        public static List<NamedRecord<TerminalWiegandOutputFormat>> GetWiegandOutputFormatList() => EmumToNamedList<TerminalWiegandOutputFormat>();

        public static List<NamedRecord<TerminalThreshold>> GetThresholdList() => EmumToNamedList<TerminalThreshold>();

        public static List<NamedRecord<TerminalWiegandDataType>> GetWiegandDataType() => EmumToNamedList<TerminalWiegandDataType>();

        public static List<NamedRecord<TerminalWiegandType>> GetWiegandFormatType() => EmumToNamedList<TerminalWiegandType>();

        /// <summary>
        /// Terminal settings kept by number: the network speed, the sleep mode, the photo capture mode
        /// and the date format of the terminal's screen.
        /// </summary>
        public static List<NamedRecord<int>> GetNetworkSpeedList() => Numbered("Auto", "10M", "100M");

        public static List<NamedRecord<int>> GetSleepModeList() => Numbered("Off", "Sleep", "Power off");

        public static List<NamedRecord<int>> GetCaptureModeList() => Numbered("None", "Every pass", "Failed passes");

        public static List<NamedRecord<int>> GetDateFormatList() => Numbered("YY-MM-DD", "YY/MM/DD", "MM-DD-YY", "DD-MM-YY");

        private static List<NamedRecord<int>> Numbered(params string[] names)
        {
            return names.Select((name, index) => new NamedRecord<int>(index, name)).ToList();
        }
    }
}
