// Stand-in for the vendor's WMWEBUSB ActiveX USB component (interop assembly WMWEBUSBLib) that
// talks to guard-tour readers. No USB reader or COM exists here: each reader is a SimulatedReader
// kept in memory, and WwusbClass answers the calls on the reader that OpenUsb opened.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WMWEBUSBLib
{
    /// <summary>
    /// The coclass interface of the USB component.
    /// </summary>
    public interface Wwusb
    {
        int OpenUsb(int deviceType);
        int CloseUsb();
        int SetModel(int param, int value);
        string GetParamter(int param);
        int SetParamter(int param, string value);
        string GetTermno();
        int SetTermno(string termno);
        string GetRecords();
        int ErasureRecords();
        int SetDateTime(int year, int month, int day, int hour, int minute, int second);
        int SetGuard(string guards);
        string GetSitus();
    }

    /// <summary>
    /// One reader (or docking station) as the USB component sees it.
    /// </summary>
    public sealed class SimulatedReader
    {
        /// <summary>Whether the reader is plugged in.</summary>
        public bool Attached { get; set; }

        /// <summary>Terminal number; the device answers it as 8 digits.</summary>
        public string Termno { get; set; } = "00000001";

        /// <summary>Device parameters by number, as text.</summary>
        public Dictionary<int, string> Parameters { get; } = new Dictionary<int, string>();

        /// <summary>Guard IDs loaded with SetGuard.</summary>
        public List<string> Guards { get; } = new List<string>();

        /// <summary>Offset of the reader's clock from this machine's clock.</summary>
        public TimeSpan ClockOffset { get; set; }

        /// <summary>Stored records, one text line each, in the layout of the reader model.</summary>
        public List<string> Records { get; } = new List<string>();

        /// <summary>When set, reading records fails as the component reports it.</summary>
        public bool ReadError { get; set; }

        /// <summary>The tag or card lying on a docking station; empty when none.</summary>
        public string Situs { get; set; } = string.Empty;

        /// <summary>Patrol parameters (start, close, state) of the model; null for models without patrols.</summary>
        internal int[] PatrolParameters { get; set; }

        public DateTime Clock => DateTime.Now + ClockOffset;
    }

    /// <summary>
    /// The USB component. All instances share the readers, as they share the machine's USB ports.
    /// </summary>
    public class WwusbClass : Wwusb
    {
        private static readonly Dictionary<int, SimulatedReader> readers = new Dictionary<int, SimulatedReader>
        {
            { 200402, new SimulatedReader { PatrolParameters = new[] { 0x620200, 0x620201, 0x620202 } } }, // V4
            { 2002, new SimulatedReader() },                                                                 // V5
            { 200404, new SimulatedReader { PatrolParameters = new[] { 0x7F0200, 0x7F0201, 0x7F0202 } } }, // V8
            { 200403, new SimulatedReader() }                                                                // docking station
        };

        private SimulatedReader opened;

        /// <summary>
        /// The reader that answers to the given connection type.
        /// </summary>
        public static SimulatedReader Reader(int deviceType)
        {
            lock (readers)
                return readers[deviceType];
        }

        public int OpenUsb(int deviceType)
        {
            lock (readers)
            {
                SimulatedReader reader;
                if (!readers.TryGetValue(deviceType, out reader) || !reader.Attached)
                    return -1;
                opened = reader;
                if (reader.PatrolParameters != null && !reader.Parameters.ContainsKey(reader.PatrolParameters[2]))
                    reader.Parameters[reader.PatrolParameters[2]] = "1";
                return 0;
            }
        }

        public int CloseUsb()
        {
            if (opened == null)
                return -1;
            opened = null;
            return 0;
        }

        private SimulatedReader Current => opened != null && opened.Attached ? opened : null;

        public int SetModel(int param, int value)
        {
            var reader = Current;
            if (reader == null)
                return 0;
            reader.Parameters[param] = value.ToString();
            return 1;
        }

        public string GetParamter(int param)
        {
            var reader = Current;
            string value;
            return reader != null && reader.Parameters.TryGetValue(param, out value) ? value : string.Empty;
        }

        public int SetParamter(int param, string value)
        {
            var reader = Current;
            if (reader == null)
                return 0;
            var patrol = reader.PatrolParameters;
            if (patrol != null && param == patrol[0])
            {
                // Starting a patrol: the state tells that a patrol runs and which value closes it.
                reader.Parameters[patrol[2]] = "0," + value;
            }
            else if (patrol != null && param == patrol[1])
            {
                var state = reader.Parameters[patrol[2]].Split(',');
                if (state.Length < 2 || state[1] != value)
                    return 0;
                reader.Parameters[patrol[2]] = "1";
            }
            else
            {
                reader.Parameters[param] = value;
            }
            return 1;
        }

        public string GetTermno()
        {
            var reader = Current;
            return reader == null ? string.Empty : reader.Termno;
        }

        public int SetTermno(string termno)
        {
            var reader = Current;
            long id;
            if (reader == null || !long.TryParse(termno, out id) || id < 0 || id > 99999999)
                return -1;
            reader.Termno = id.ToString("D8");
            return 0;
        }

        public string GetRecords()
        {
            var reader = Current;
            if (reader == null || reader.ReadError)
                return "readerror";
            return string.Concat(reader.Records.Select(r => r + "\r\n"));
        }

        public int ErasureRecords()
        {
            var reader = Current;
            if (reader == null)
                return -1;
            reader.Records.Clear();
            return 0;
        }

        public int SetDateTime(int year, int month, int day, int hour, int minute, int second)
        {
            var reader = Current;
            if (reader == null)
                return -1;
            try
            {
                reader.ClockOffset = new DateTime(year, month, day, hour, minute, second) - DateTime.Now;
            }
            catch (ArgumentOutOfRangeException)
            {
                return -1;
            }
            return 0;
        }

        public int SetGuard(string guards)
        {
            var reader = Current;
            if (reader == null)
                return 0;
            reader.Guards.Clear();
            reader.Guards.AddRange(guards.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
            return 1;
        }

        public string GetSitus()
        {
            var reader = Current;
            return reader == null ? string.Empty : reader.Situs;
        }
    }
}
