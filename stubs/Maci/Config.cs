// Stand-in for the MACI library's configuration, schedule and biometric classes: the simulated terminal's
// settings registry read and written as parameter sets, its clock, its access schedules (week schedules
// with an index and a name) and the acquisition of a finger on its sensor.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralsalio.ValsaRen.Maci
{
    public class ConfigProxy
    {
        private readonly string address;

        internal ConfigProxy(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// Writes each parameter whose key the registry has; the others fail.
        /// </summary>
        public StatusSet SendParameterSet(ParameterSet set) => this.Registry(set, (registry, parameter) => registry[parameter.GetKey()] = parameter.GetValue(), true);

        /// <summary>
        /// Reads the value of each parameter whose key the registry has; the others fail.
        /// </summary>
        public StatusSet RetrieveParameterSet(ParameterSet set) => this.Registry(set, (registry, parameter) => parameter.SetParameter(parameter.GetKey(), registry[parameter.GetKey()]), false);

        /// <summary>
        /// Adds every key of the registry with its value to the set.
        /// </summary>
        public StatusSet RetrieveAllRegistryKeys(ParameterSet parameter_set)
        {
            var terminal = SimulatedTerminal.Connected(this.address);
            lock (terminal)
                terminal.Parameters.ToList().ForEach(item => parameter_set.Add(new Parameter(item.Key, item.Value)));
            return new StatusSet(Enumerable.Empty<Status>());
        }

        /// <summary>
        /// Sets the terminal's clock.
        /// </summary>
        public void UpdateLocalDateTimeSettings(DateTimeSettings value)
        {
            var terminal = SimulatedTerminal.Connected(this.address);
            lock (terminal)
            {
                terminal.ClockOffset = LogProxy.Parse(value.GetDateTime()) - DateTime.Now;
                terminal.Save();
            }
        }

        private StatusSet Registry(ParameterSet set, Action<Dictionary<string, string>, Parameter> action, bool changes)
        {
            var terminal = SimulatedTerminal.Connected(this.address);
            lock (terminal)
            {
                var statuses = set.Parameters.Select(parameter =>
                {
                    if (!terminal.Parameters.ContainsKey(parameter.GetKey()))
                        return new Status(parameter.GetKey(), StatusValue.TERMINAL_BAD_PARAM_ERROR);
                    action(terminal.Parameters, parameter);
                    return new Status(parameter.GetKey(), StatusValue.OPERATION_OK);
                }).ToList();
                if (changes)
                    terminal.Save();
                return new StatusSet(statuses);
            }
        }
    }

    public class ParameterSet
    {
        internal List<Parameter> Parameters { get; } = new List<Parameter>();

        public void Add(Parameter param) => this.Parameters.Add(param);

        public string GetParameter(string key) => this.Parameters.FirstOrDefault(parameter => parameter.GetKey() == key)?.GetValue();

        public ParameterSetIterator Iterator() => new ParameterSetIterator(this.Parameters);
    }

    public class ParameterSetIterator : ItemIterator<Parameter>
    {
        internal ParameterSetIterator(IEnumerable<Parameter> parameters) : base(parameters)
        {
        }
    }

    public class Parameter
    {
        private string key;
        private string value;

        public Parameter()
        {
        }

        internal Parameter(string key, string value)
        {
            this.SetParameter(key, value);
        }

        public void SetParameter(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        public string GetKey() => this.key;

        public string GetValue() => this.value;
    }

    public class DateTimeSettings
    {
        private string dateTime;

        public string GetDateTime() => this.dateTime;

        public void SetDateTime(string value) => this.dateTime = value;
    }

    public class ScheduleManager
    {
        private readonly string address;

        internal ScheduleManager(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// Stores each schedule under its index, replacing the one there.
        /// </summary>
        public void StoreAccessSchedule(AccessSchedule[] schedule_data)
        {
            var terminal = SimulatedTerminal.Connected(this.address);
            lock (terminal)
            {
                schedule_data.ToList().ForEach(schedule => terminal.Schedules[schedule.GetScheduleIndex()] = schedule);
                terminal.Save();
            }
        }
    }

    [Serializable]
    public class WeekSchedule
    {
        private readonly Dictionary<ScheduleDay, TimeRange[]> days = new Dictionary<ScheduleDay, TimeRange[]>();

        public TimeRange[] GetDaySchedule(ScheduleDay day) => this.days.TryGetValue(day, out var entries) ? entries : new TimeRange[0];

        public void SetDaySchedule(ScheduleDay day, TimeRange[] entries) => this.days[day] = entries;
    }

    [Serializable]
    public class AccessSchedule : WeekSchedule
    {
        private uint scheduleIndex;
        private string scheduleName;

        public uint GetScheduleIndex() => this.scheduleIndex;

        public string GetScheduleName() => this.scheduleName;

        public void SetScheduleIndex(uint schedule_index) => this.scheduleIndex = schedule_index;

        public void SetScheduleName(string schedule_name) => this.scheduleName = schedule_name;
    }

    [Serializable]
    public class TimeRange
    {
        private string startTime;
        private string endTime;

        public void SetStartTime(string start_time) => this.startTime = start_time;

        public void SetEndTime(string end_time) => this.endTime = end_time;

        public string GetStartTime() => this.startTime;

        public string GetEndTime() => this.endTime;
    }

    public class BioManager
    {
        private readonly string address;

        internal BioManager(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// Waits up to the timeout (seconds) for a finger on the terminal's sensor and gives its template
        /// in a record; BIO_NO_HIT when none came.
        /// </summary>
        public AcquisitionResult Acquire(BioDataFormat biometric_format, uint export_minutiae_size, uint biometric_data_count, EnrollmentType enrollment_type, uint timeout)
        {
            var template = SimulatedTerminal.Connected(this.address).TakeFinger(timeout);
            var record = new Record();
            if (template != null)
            {
                var bioData = new BioData();
                bioData.SetBioData(template, BioDataType.FINGERPRINT, biometric_format);
                record.AddBioData(bioData);
            }
            return new AcquisitionResult(template == null ? BiometricStatus.BIO_NO_HIT : BiometricStatus.BIO_OK, record);
        }
    }

    public class AcquisitionResult
    {
        private readonly BiometricStatus status;
        private readonly Record record;

        internal AcquisitionResult(BiometricStatus status, Record record)
        {
            this.status = status;
            this.record = record;
        }

        public BiometricStatus GetStatus() => this.status;

        public Record GetRecord() => this.record;
    }
}
