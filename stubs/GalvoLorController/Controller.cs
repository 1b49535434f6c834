// Stand-in for the GalvoLor access controller (model ST-NC441), which is not here. It keeps what the controller
// keeps - the record tables (accounts, access levels, doors, gates, reader rules, time intervals, time zones,
// inputs, reader indications), the holidays, push control, the descriptor, the clock, door/relay/input states and
// the event log - and carries out the SDK's commands on them: table commands store and return the records as the
// SDK's Add commands lay them out, door/relay/input commands change the state and log an event, doors follow their
// block/unblock time zones when that mode is on, and each new event is queued for pushing to the server endpoint
// of the descriptor (see ControllerServer). A firmware image is checked against its header (body length at bytes
// 0-3, body CRC at 8-9) and runs after the next restart; the stand-in takes the new firmware version from bytes
// 12-15 of the image header.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;
using static TallaRen.GalvoLor.Data.Event;

namespace GalvoLorController
{
    /// <summary>
    /// What the controller is started with.
    /// </summary>
    public sealed class ControllerSettings
    {
        public IPAddress Ip { get; set; } = IPAddress.Loopback;

        /// <summary>
        /// 0 takes a free port.
        /// </summary>
        public int Port { get; set; }

        public uint Password { get; set; }

        /// <summary>
        /// The controller number (descriptor number) that its events carry.
        /// </summary>
        public uint Number { get; set; } = 1;

        public uint FirmwareVersion { get; set; } = RelevanceVersionAuditor.RelevantFirmwareVersion;

        public uint HardwareVersion { get; set; } = RelevanceVersionAuditor.RelevantHardwareVersion;

        /// <summary>
        /// Where events are pushed; none while null.
        /// </summary>
        public IPAddress ServerIp { get; set; }

        public ushort ServerPort { get; set; }

        /// <summary>
        /// How long a restart keeps the controller off the network.
        /// </summary>
        public TimeSpan BootTime { get; set; } = TimeSpan.FromSeconds(2);
    }

    public sealed class Controller
    {
        internal const byte ServiceCommand = 18;

        // Command groups and actions, by the codes of the SDK's requests.
        private const byte Inputs = 16, Gates = 32, Settings = 33, Accounts = 34, TimeZones = 36, TimeIntervals = 37,
            AccessLevels = 38, Doors = 39, ReaderRules = 41, Holidays = 51, ReaderIndicators = 52, PushControl = 53;
        private const byte Add = 0x31, Read = 0x32, GetCount = 0x33, ClearArea = 0x34, DeactivateRecord = 0x35,
            GetRecordByCard = 0x37, ReadDescriptor = 0x40, SetDescriptor = 0x41, SetIp = 0x43, SetServerIp = 0x44,
            ActionDoor = 0x46, Restart = 0x48, ChangeRelayState = 0x9B, ChangeInputState = 0xAA, ReadEventCount = 171,
            ChangeCryptographyState = 158, SetCryptographicKey = 159, UpdateFirmware = 0xF0, CheckState = 245,
            ReadEvents = 246, ReadLastId = 247, StartCheckNand = 248, CheckNand = 249, BlockUnblockDoor = 251,
            ClearLog = 252, ReadLastEvent = 254;
        private const byte FlagDoorOpenClose = 0x97, FlagDoorMode = 0x98, FlagDoorForced = 0x9C, FlagDoorLeftOpen = 0x9D,
            FlagReaderAccessGranted = 0xA1, FlagRelayActivatedDeactivated = 0xB5;
        private const byte FirstFirmwarePacket = 0xF1, MiddleFirmwarePacket = 0xF2, LastFirmwarePacket = 0xF3;
        private const int EditableDescriptorSize = 64, HolidaysSize = 128, EventSize = 70;

        private readonly object sync = new object();
        private readonly ControllerSettings settings;
        private readonly Dictionary<byte, Table> tables = new Dictionary<byte, Table>
        {
            [Accounts] = new Table(62, record => BitConverter.ToInt32(record, 0)),
            [AccessLevels] = new Table(134, record => BitConverter.ToInt32(record, 0)),
            [Doors] = new Table(62, record => record[0]),
            [Gates] = new Table(126, record => record[0]),
            [ReaderRules] = new Table(62, record => BitConverter.ToUInt16(record, 2)),
            [TimeIntervals] = new Table(14, record => BitConverter.ToUInt16(record, 0)),
            [TimeZones] = new Table(84, record => record[0]),
            [Inputs] = new Table(32, record => record[0]),
            [ReaderIndicators] = new Table(19, record => record[0]),
        };
        private readonly List<Event> log = new List<Event>();
        private readonly List<Event> pushQueue = new List<Event>();
        private readonly bool[] doorsOpen = new bool[Constants.MaxDoorsCount];
        private readonly EDoorMode[] doorModes = new EDoorMode[Constants.MaxDoorsCount];
        private readonly bool[] relaysActive = new bool[Constants.MaxRelaysCount];
        private readonly bool[] inputsMasked = new bool[Constants.MaxInputsCount];
        private byte[] holidays = new byte[HolidaysSize];
        private byte[] descriptor;
        private bool pushControl;
        private bool blockUnblockByTimeZone;
        private TimeSpan clockOffset;
        private uint lastEventNumber;
        private uint firmwareVersion;
        private uint? newFirmwareVersion;
        private int rebootsNumber;
        private DateTime lastStartTime;
        private bool? nandCheckResult;
        private byte[] key;
        private Action afterReply;
        private FirmwareUpload upload;

        public Controller(ControllerSettings settings)
        {
            this.settings = settings;
            firmwareVersion = settings.FirmwareVersion;
            lastStartTime = Now;
            var writer = new MessageWriter();
            writer.Write(settings.Number);
            writer.Write(true);
            writer.Write((byte) 10); // status push interval, s
            writer.WriteReserved(2);
            writer.Write((byte) 4); // IP version
            writer.Write(true); // push on
            writer.WriteReserved(10);
            writer.Write(settings.Ip);
            writer.Write(IPAddress.Parse("255.255.255.0"));
            writer.Write(settings.Ip);
            writer.Write((ushort) settings.Port);
            writer.Write(settings.ServerPort);
            writer.Write(settings.ServerIp ?? IPAddress.Any);
            writer.Write(new byte[] { 0x02, 0, 0, 0, 0, (byte) settings.Number });
            new ushort[] { 1000, 2000, 3000 }.ForEach(writer.Write); // input resistors, Ohm
            writer.Write(12.0f); // supply voltage
            new ushort[] { 100, 2000, 50 }.ForEach(writer.Write); // Wiegand impulse, pause, timeout
            writer.WriteReserved(2);
            descriptor = writer.Message.ToArray();
        }

        /// <summary>
        /// The cipher of the traffic, null while it is plain.
        /// </summary>
        public Cryptography Crypto { get; private set; }

        public uint Password => settings.Password;

        public IPAddress Ip => new IPAddress(descriptor.Skip(20).Take(4).ToArray());

        public int Port
        {
            get { return BitConverter.ToUInt16(descriptor, 32); }
            internal set { BitConverter.GetBytes((ushort) value).CopyTo(descriptor, 32); }
        }

        public uint Number => BitConverter.ToUInt32(descriptor, 0);

        public bool IsRestartRequested { get; private set; }

        private DateTime Now => DateTime.Now + clockOffset;

        /// <summary>
        /// Carries out one command on the controller and gives the reply payload; a refused command
        /// throws GalvoLorException with the controller's error.
        /// </summary>
        public List<byte> Execute(byte group, byte action, byte[] data)
        {
            lock (sync)
            {
                var reader = new MessageReader(data);
                var reply = new MessageWriter();
                if (tables.TryGetValue(group, out var table))
                {
                    ExecuteTable(group, table, action, data, reader, reply);
                }
                else if (group == Holidays && action == Add && data.Length == HolidaysSize)
                {
                    holidays = data;
                }
                else if (group == Holidays && action == Read)
                {
                    reply.Write(holidays);
                }
                else if (group == Holidays && action == ClearArea)
                {
                    holidays = new byte[HolidaysSize];
                }
                else if (group == PushControl && action == Read)
                {
                    reply.Write(pushControl);
                }
                else if (group == PushControl && action == Add)
                {
                    pushControl = reader.ReadBool();
                }
                else if (group == Settings)
                {
                    ExecuteSettings(action, data, reader, reply);
                }
                else
                {
                    throw new GalvoLorException(EErrors.CommandNotProcessed);
                }

                return reply.Message;
            }
        }

        /// <summary>
        /// Runs what a command leaves for after its reply: a change of encryption.
        /// </summary>
        public void AfterReply()
        {
            lock (sync)
            {
                afterReply?.Invoke();
                afterReply = null;
            }
        }

        /// <summary>
        /// The start after a restart: runs a new firmware, counts the reboot, drops the door, relay and
        /// input states and logs the start.
        /// </summary>
        public void Reboot()
        {
            lock (sync)
            {
                IsRestartRequested = false;
                firmwareVersion = newFirmwareVersion ?? firmwareVersion;
                newFirmwareVersion = null;
                upload = null;
                rebootsNumber++;
                lastStartTime = Now;
                Array.Clear(doorsOpen, 0, doorsOpen.Length);
                Array.Clear(doorModes, 0, doorModes.Length);
                Array.Clear(relaysActive, 0, relaysActive.Length);
                Array.Clear(inputsMasked, 0, inputsMasked.Length);
                Raise(EEventType.StartDevice, EEventSource.Software, 0);
            }
        }

        /// <summary>
        /// The server endpoint and the 72-byte packets (event and CRC) of the events not pushed yet;
        /// none while pushing is off or no server is set.
        /// </summary>
        public List<byte[]> PendingPackets(out IPEndPoint server)
        {
            lock (sync)
            {
                var serverIp = new IPAddress(descriptor.Skip(36).Take(4).ToArray());
                var serverPort = BitConverter.ToUInt16(descriptor, 34);
                server = new IPEndPoint(serverIp, serverPort);
                if (descriptor[9] == 0 || serverIp.Equals(IPAddress.Any) || serverPort == 0)
                {
                    return new List<byte[]>();
                }

                return pushQueue.Select((item, index) =>
                {
                    var record = EventRecord(item, pushQueue.Count - index - 1);
                    return record.Concat(Crc16Ccitt.ComputeChecksumBytes(record)).ToArray();
                }).ToList();
            }
        }

        public void Pushed(int count)
        {
            lock (sync)
            {
                pushQueue.RemoveRange(0, count);
            }
        }

        private void ExecuteTable(byte group, Table table, byte action, byte[] data, MessageReader reader,
            MessageWriter reply)
        {
            switch (action)
            {
                case Add:
                    table.Add(data);
                    break;
                case Read when group == ReaderIndicators:
                    // The record without its event byte.
                    reply.Write(table.Read(reader.ReadByte()).Skip(1));
                    break;
                case Read:
                    reply.Write(table.Read(reader.ReadInt()));
                    break;
                case GetCount:
                    reply.Write(table.Count);
                    break;
                case ClearArea:
                    table.Clear();
                    break;
                case DeactivateRecord:
                    table.Deactivate(reader.ReadInt());
                    break;
                case GetRecordByCard when group == Accounts:
                    var card = reader.ReadUlong();
                    reply.Write(table.Records.FirstOrDefault(item => BitConverter.ToUInt64(item, 8) == card) ??
                                throw new GalvoLorException(EErrors.NoSuchTableRecordOrTableDeactivated));
                    break;
                default:
                    throw new GalvoLorException(EErrors.CommandNotProcessed);
            }
        }

        private void ExecuteSettings(byte action, byte[] data, MessageReader reader, MessageWriter reply)
        {
            switch (action)
            {
                case Read:
                    reply.Write(Now);
                    break;
                case Add:
                    clockOffset = reader.ReadDateTime() - DateTime.Now;
                    break;
                case ReadDescriptor:
                    WriteDescriptor(reply);
                    break;
                case SetDescriptor when data.Length == EditableDescriptorSize:
                    // The network settings take effect at the next restart.
                    descriptor = data;
                    break;
                case SetIp:
                    reader.Skip(2).Dequeue(4).CopyTo(descriptor, 20);
                    break;
                case SetServerIp:
                    reader.Skip(2).Dequeue(4).CopyTo(descriptor, 36);
                    break;
                case Restart:
                    IsRestartRequested = true;
                    break;
                case CheckState:
                    WriteState(reader.ReadByte(), reply);
                    break;
                case ActionDoor:
                    DoorCommand((EDoorCommand) reader.ReadByte(), reader.ReadByte(), reader.ReadInt());
                    break;
                case ChangeRelayState:
                    RelayCommand((ERelayCommand) reader.ReadByte(), reader.ReadByte(), reader.ReadInt());
                    break;
                case ChangeInputState:
                    InputCommand((EInputMode) reader.ReadByte(), reader.ReadByte());
                    break;
                case BlockUnblockDoor:
                    blockUnblockByTimeZone = reader.ReadBool();
                    break;
                case ReadLastId:
                    reply.Write(lastEventNumber);
                    break;
                case ReadEventCount:
                    reply.Write(log.Count);
                    break;
                case ReadEvents:
                    var number = reader.ReadInt();
                    reply.Write(EventRecord(log.Count == 0
                        ? throw new GalvoLorException(EErrors.EmptyLogFile)
                        : log.FirstOrDefault(item => item.Number == number) ??
                          throw new GalvoLorException(EErrors.WrongEventNumber), 0));
                    break;
                case ReadLastEvent:
                    reply.Write(EventRecord(log.LastOrDefault() ?? throw new GalvoLorException(EErrors.EmptyLogFile), 0));
                    break;
                case ClearLog:
                    log.Clear();
                    break;
                case StartCheckNand:
                    // Every stored record is read back and must have its table's size.
                    nandCheckResult = tables.Values.All(table => table.Records.All(item => item.Length == table.RecordSize));
                    break;
                case CheckNand:
                    reply.Write(nandCheckResult.HasValue);
                    reply.Write(nandCheckResult == true);
                    break;
                case UpdateFirmware:
                    FirmwarePacket(data);
                    break;
                case SetCryptographicKey:
                    reader.Skip(1);
                    key = reader.Dequeue(reader.ReadByte());
                    break;
                case ChangeCryptographyState:
                    ChangeCryptography((ECryptographicState) reader.ReadByte(), reader.ReadByte());
                    break;
                default:
                    throw new GalvoLorException(EErrors.CommandNotProcessed);
            }
        }

        private void WriteDescriptor(MessageWriter reply)
        {
            reply.Write(descriptor);
            reply.Write(settings.HardwareVersion);
            reply.Write(firmwareVersion);
            reply.WriteReserved(24);
            reply.Write(1u); // bootloader version
            reply.Write(rebootsNumber);
            reply.Write(0x47414C56u); // processor ID, 3 words
            reply.Write(settings.Number);
            reply.Write(0u);
            reply.Write(lastStartTime);
            reply.WriteReserved(36); // alarms
            reply.Write(Crypto != null);
        }

        private void WriteState(byte flag, MessageWriter reply)
        {
            switch (flag)
            {
                case FlagDoorOpenClose:
                    doorsOpen.ForEach(reply.Write);
                    break;
                case FlagDoorMode:
                    Enumerable.Range(0, Constants.MaxDoorsCount).Select(item => (byte) DoorMode(item)).ForEach(reply.Write);
                    break;
                case FlagDoorForced:
                case FlagDoorLeftOpen:
                case FlagReaderAccessGranted:
                    // No door sensor or reader is wired to the stand-in.
                    reply.WriteReserved(Constants.MaxDoorsCount);
                    break;
                case FlagRelayActivatedDeactivated:
                    relaysActive.ForEach(reply.Write);
                    break;
                default:
                    throw new GalvoLorException(EErrors.CommandNotProcessed);
            }
        }

        /// <summary>
        /// A door given the Block or Unblock command keeps that mode; otherwise, with doors following time
        /// zones, a door is blocked or unblocked while its block or unblock time zone is active.
        /// </summary>
        private EDoorMode DoorMode(int door)
        {
            var record = tables[Doors].Find(door);
            if (doorModes[door] != EDoorMode.Normal || !blockUnblockByTimeZone || record == null)
            {
                return doorModes[door];
            }

            if (record[17] != 0 && IsTimeZoneActive(record[23]))
            {
                return EDoorMode.Blocked;
            }

            return record[16] != 0 && IsTimeZoneActive(record[22]) ? EDoorMode.Unblocked : EDoorMode.Normal;
        }

        /// <summary>
        /// A time zone lists up to five time intervals a day, Monday to Sunday and then holidays.
        /// </summary>
        private bool IsTimeZoneActive(int number)
        {
            var zone = tables[TimeZones].Find(number);
            if (zone == null)
            {
                return false;
            }

            var now = Now;
            var isHoliday = Enumerable.Range(0, Constants.MaxHolidaysCount).Any(index =>
                BitConverter.ToUInt16(holidays, index * 2) == now.Year && holidays[64 + index] == now.Month &&
                holidays[96 + index] == now.Day);
            var day = isHoliday ? 7 : ((int) now.DayOfWeek + 6) % 7;
            return Enumerable.Range(0, Constants.MaxIntervalsPerDayCount)
                .Select(index => tables[TimeIntervals].Find(BitConverter.ToUInt16(zone, 4 + day * 10 + index * 2)))
                .Any(interval => interval != null &&
                                 new TimeSpan(interval[4], interval[5], interval[12]) <= now.TimeOfDay &&
                                 now.TimeOfDay < new TimeSpan(interval[6], interval[7], interval[13]));
        }

        private void DoorCommand(EDoorCommand command, byte door, int timeout)
        {
            if (door >= Constants.MaxDoorsCount)
            {
                throw new GalvoLorException(EErrors.WrongDoorNumber);
            }

            var index = door;
            EEventType type;
            switch (command)
            {
                case EDoorCommand.Close:
                    doorsOpen[index] = false;
                    type = EEventType.DoorClosedByCommand;
                    break;
                case EDoorCommand.Open:
                case EDoorCommand.Impulse:
                    doorsOpen[index] = true;
                    // The timeout, in seconds, closes the door again.
                    Later(TimeSpan.FromSeconds(timeout), () => doorsOpen[index] = false);
                    type = command == EDoorCommand.Open ? EEventType.DoorOpenedByCommand : EEventType.DoorOpenedImpulseByCommand;
                    break;
                case EDoorCommand.Block:
                case EDoorCommand.Unblock:
                    doorModes[index] = command == EDoorCommand.Block ? EDoorMode.Blocked : EDoorMode.Unblocked;
                    Later(TimeSpan.FromSeconds(timeout), () => doorModes[index] = EDoorMode.Normal);
                    type = command == EDoorCommand.Block ? EEventType.DoorBlockedByCommand : EEventType.DoorUnblockedByCommand;
                    break;
                case EDoorCommand.Trigger:
                    doorsOpen[index] = !doorsOpen[index];
                    type = EEventType.DoorTriggeredByCommand;
                    break;
                default:
                    throw new GalvoLorException(EErrors.CommandNotProcessed);
            }

            Raise(type, EEventSource.Door, door, (ulong) timeout);
        }

        private void RelayCommand(ERelayCommand command, byte relay, int timeout)
        {
            if (relay >= Constants.MaxRelaysCount)
            {
                throw new GalvoLorException(EErrors.WrongRelayNumber);
            }

            var index = relay;
            EEventType type;
            switch (command)
            {
                case ERelayCommand.Deactive:
                    relaysActive[index] = false;
                    type = EEventType.RelayDeactivatedByCommand;
                    break;
                case ERelayCommand.Active:
                case ERelayCommand.Impulse:
                    relaysActive[index] = true;
                    // The timeout, in 10 ms steps, releases the relay again.
                    Later(TimeSpan.FromMilliseconds(timeout * 10), () => relaysActive[index] = false);
                    type = command == ERelayCommand.Active ? EEventType.RelayActivatedByCommand : EEventType.RelayImpulseByCommand;
                    break;
                case ERelayCommand.Trigger:
                    relaysActive[index] = !relaysActive[index];
                    type = EEventType.RelayTriggerByCommand;
                    break;
                default:
                    throw new GalvoLorException(EErrors.CommandNotProcessed);
            }

            Raise(type, EEventSource.Relay, relay, (ulong) timeout);
        }

        private void InputCommand(EInputMode mode, byte input)
        {
            if (input >= Constants.MaxInputsCount || mode != EInputMode.Mask && mode != EInputMode.Demask)
            {
                throw new GalvoLorException(EErrors.CommandNotProcessed);
            }

            inputsMasked[input] = mode == EInputMode.Mask;
            Raise(mode == EInputMode.Mask ? EEventType.InputMask : EEventType.InputDemask, EEventSource.Input, input);
        }

        private void Later(TimeSpan delay, Action action)
        {
            if (delay <= TimeSpan.Zero)
            {
                return;
            }

            System.Threading.Timer timer = null;
            timer = new System.Threading.Timer(_ =>
            {
                lock (sync)
                {
                    action();
                }

                timer.Dispose();
            }, null, delay, System.Threading.Timeout.InfiniteTimeSpan);
        }

        private void Raise(EEventType type, EEventSource source, int sourceNumber, ulong parameter = 0)
        {
            var now = Now;
            var item = new Event
            {
                Number = (int) ++lastEventNumber,
                ControllerNumber = Number,
                SourceNumber = (ushort) sourceNumber,
                MessageType = ServiceCommand,
                Status = (byte) EStatus.Read,
                Source = (byte) source,
                EventParam = (byte) type,
                Time = now,
                ProcessedEventTime = now,
                ParamValue = parameter,
                Reserved1 = Door.NotUsed
            };
            log.Add(item);
            pushQueue.Add(item);
        }

        /// <summary>
        /// The 70-byte record, field by field in the order the SDK reads it.
        /// </summary>
        private static byte[] EventRecord(Event item, int queueCount)
        {
            var writer = new MessageWriter();
            writer.Write(item.Number);
            writer.Write(item.ControllerNumber);
            writer.Write(item.Reserved2);
            writer.Write(item.SourceNumber);
            writer.Write(item.MessageType);
            writer.Write(item.Status);
            writer.Write(item.Source);
            writer.Write(item.EventParam);
            writer.Write(item.Time);
            writer.Write(item.ProcessedEventTime);
            writer.Write(item.ParamValue);
            writer.Write(item.CardNumber);
            writer.Write(item.AccountNumber);
            writer.Write(item.PinCode);
            writer.Write(queueCount);
            writer.Write(item.TypeIdentification);
            writer.Write(item.Reserved1);
            writer.Write(item.Reserved6);
            writer.WriteReserved(7);
            return writer.Message.Count == EventSize ? writer.Message.ToArray() : throw new InvalidOperationException();
        }

        /// <summary>
        /// The first packet has the first 128 bytes of the image with the chunk count in place of bytes
        /// 4-7; the chunks follow in order, the last one flagged. The image is checked when the last
        /// chunk is in.
        /// </summary>
        private void FirmwarePacket(byte[] data)
        {
            var reader = new MessageReader(data);
            var packet = reader.ReadByte();
            if (packet == FirstFirmwarePacket)
            {
                if (data.Length != 129)
                {
                    throw new GalvoLorException(EErrors.FirmwareInfoFailed);
                }

                upload = new FirmwareUpload { Header = data.Skip(1).ToArray() };
                return;
            }

            if (packet != MiddleFirmwarePacket && packet != LastFirmwarePacket)
            {
                throw new GalvoLorException(EErrors.CommandNotProcessed);
            }

            if (upload == null)
            {
                throw new GalvoLorException(EErrors.FlashPrepareFailed);
            }

            var number = reader.ReadInt();
            var count = reader.ReadInt();
            if (number != upload.Received || count != data.Length - 9)
            {
                throw new GalvoLorException(packet == LastFirmwarePacket ? EErrors.LastChunkFailed : EErrors.MiddleChunkFailed);
            }

            upload.Body.AddRange(reader.Dequeue(count));
            upload.Received++;
            if (packet == MiddleFirmwarePacket)
            {
                return;
            }

            var header = upload.Header;
            var body = upload.Body;
            upload = null;
            if (number + 1 != BitConverter.ToInt32(header, 4))
            {
                throw new GalvoLorException(EErrors.WrongNumberOfPackets);
            }

            if (BitConverter.ToInt32(header, 0) != body.Count ||
                BitConverter.ToUInt16(header, 8) != Crc16Ccitt.ComputeChecksum(body))
            {
                throw new GalvoLorException(EErrors.WrongBodyChecksum);
            }

            newFirmwareVersion = BitConverter.ToUInt32(header, 12);
        }

        private void ChangeCryptography(ECryptographicState state, byte type)
        {
            if (state == ECryptographicState.TurnOff)
            {
                afterReply = () => Crypto = null;
                return;
            }

            // Types 1, 2 and 3 are AES128, AES192 and AES256.
            if (state != ECryptographicState.TurnOn || key == null || type < 1 || type > 3 || key.Length != 8 + type * 8)
            {
                throw new GalvoLorException(EErrors.CommandNotProcessed);
            }

            var cryptography = new Cryptography { Key = key };
            afterReply = () => Crypto = cryptography;
        }

        private sealed class FirmwareUpload
        {
            public byte[] Header;
            public int Received;
            public readonly List<byte> Body = new List<byte>();
        }
    }
}
