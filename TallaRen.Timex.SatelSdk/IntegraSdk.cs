/*
 * Every public call ends in Request, which holds the sync lock, connects if needed, frames the
 * command with IntegraFrame, writes it, reads one answer frame and checks it. Control commands put
 * an 8-byte BCD user code before a bitmap of numbers or a BCD time. Events and names are read one
 * record per request. Changing IP or Port closes the connection, so the next request dials the new
 * address. Transport failures also close it and surface as ConnectionException; a refusal becomes
 * CommandRefusedException and the connection stays open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using TallaRen.Timex.SatelSdk.Data;
using TallaRen.Timex.SatelSdk.Data.Result;
using TallaRen.Timex.SatelSdk.Exceptions;
using TallaRen.Timex.SatelSdk.Protocol;

namespace TallaRen.Timex.SatelSdk
{
    /// <summary>
    /// Client of an INTEGRA panel through the integration protocol of its Ethernet module (TCP). The connection is
    /// opened by the first request, kept, and opened again after a failure; requests go one at a time.
    /// </summary>
    public sealed partial class IntegraSdk : IDisposable
    {
        /// <summary>
        /// Bounds the connect wait and each socket send and receive; a read that stalls longer
        /// throws, and Request turns that into ConnectionException.
        /// </summary>
        private const int TimeoutMilliseconds = 3000;
        /// <summary>
        /// Four bitmap bytes hold partitions 1 to 32; sixteen hold zones or outputs 1 to 128. Eight
        /// code bytes hold up to 16 BCD digits.
        /// </summary>
        private const int PartitionBytes = 4, ZoneBytes = 16, OutputBytes = 16, UserCodeBytes = 8;
        /// <summary>
        /// Sent as the first byte of a name read to pick the kind of device.
        /// </summary>
        private const byte PartitionName = 0x00, ZoneName = 0x01, OutputName = 0x04;
        /// <summary>
        /// Guards client, ip and port. Requests, the setters, IsConnected and Dispose all take it,
        /// so one frame exchange finishes before another starts or the address changes.
        /// </summary>
        private readonly object sync = new object();
        private string ip;
        private int port;
        /// <summary>
        /// Null before the first request and after every Close.
        /// </summary>
        private TcpClient client;

        public string IP
        {
            set
            {
                lock (sync)
                {
                    // Closing first stops a later request from reusing a socket opened to the old
                    // address.
                    Close();
                    ip = value;
                }
            }
        }

        public int Port
        {
            set
            {
                lock (sync)
                {
                    Close();
                    port = value;
                }
            }
        }

        /// <summary>
        /// TcpClient.Connected reflects the last socket operation, so this can stay true after the
        /// panel has gone, until a request fails.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                lock (sync)
                    return client != null && client.Connected;
            }
        }

        /// <summary>
        /// Only closes; a later request opens a new client, because Connect creates one whenever
        /// client is null.
        /// </summary>
        public void Dispose()
        {
            lock (sync)
                Close();
        }

        /// <summary>
        /// Asks the panel for its version; false when it cannot be reached.
        /// </summary>
        public bool CheckConnection()
        {
            // Only ConnectionException counts as unreachable; a CommandRefusedException still
            // propagates.
            try
            {
                Request(ECommand.ReadVersion);
                return true;
            }
            catch (ConnectionException)
            {
                return false;
            }
        }

        public IntegraVersion ReadDeviceType()
        {
            // IntegraVersion indexes up to byte 13 of the answer data, so it needs at least 14
            // bytes.
            return new IntegraVersion(Request(ECommand.ReadVersion));
        }

        #region Control (user code first)

        /// <summary>
        /// A number outside 1 to 32 throws ArgumentOutOfRangeException before anything is sent. An
        /// empty list sends an all-zero bitmap.
        /// </summary>
        public void SetArmInMode0(int userCode, List<int> partitions)
        {
            Control(ECommand.ArmInMode0, userCode, Bitmap(partitions, PartitionBytes));
        }

        public void SetArmInMode1(int userCode, List<int> partitions)
        {
            Control(ECommand.ArmInMode1, userCode, Bitmap(partitions, PartitionBytes));
        }

        public void SetArmInMode2(int userCode, List<int> partitions)
        {
            Control(ECommand.ArmInMode2, userCode, Bitmap(partitions, PartitionBytes));
        }

        public void SetArmInMode3(int userCode, List<int> partitions)
        {
            Control(ECommand.ArmInMode3, userCode, Bitmap(partitions, PartitionBytes));
        }

        public void Disarm(int userCode, List<int> partitions)
        {
            Control(ECommand.Disarm, userCode, Bitmap(partitions, PartitionBytes));
        }

        public void ClearAlarm(int userCode, List<int> partitions)
        {
            Control(ECommand.ClearAlarm, userCode, Bitmap(partitions, PartitionBytes));
        }

        /// <summary>
        /// Zone numbers run from 1 to 128, in 16 bytes.
        /// </summary>
        public void ZonesBypass(int userCode, List<int> zones)
        {
            Control(ECommand.BypassZones, userCode, Bitmap(zones, ZoneBytes));
        }

        public void ZonesUnbypass(int userCode, List<int> zones)
        {
            Control(ECommand.UnbypassZones, userCode, Bitmap(zones, ZoneBytes));
        }

        /// <summary>
        /// Output numbers run from 1 to 128, in 16 bytes.
        /// </summary>
        public void OutputsOn(int userCode, List<int> outputs)
        {
            Control(ECommand.OutputsOn, userCode, Bitmap(outputs, OutputBytes));
        }

        public void OutputsOff(int userCode, List<int> outputs)
        {
            Control(ECommand.OutputsOff, userCode, Bitmap(outputs, OutputBytes));
        }

        public void SynchronizeTime(int userCode, DateTime time)
        {
            // The format gives exactly 14 digits, which fill all 7 bytes with no F padding.
            Control(ECommand.SetClock, userCode, Bcd(time.ToString("yyyyMMddHHmmss"), 7));
        }

        /// <summary>
        /// Answer data is discarded. The call returns normally on a success result or an echo of
        /// the command, and throws otherwise.
        /// </summary>
        private void Control(ECommand command, int userCode, byte[] data)
        {
            // Example: code 1234 goes as 12 34 FF FF FF FF FF FF, followed by the data.
            Request(command, Bcd(userCode.ToString(), UserCodeBytes).Concat(data).ToArray());
        }

        /// <summary>
        /// Digits as BCD, two to a byte, the bytes left over filled with F.
        /// </summary>
        private static byte[] Bcd(string digits, int length)
        {
            // Starting from FF leaves every nibble that no digit fills as F.
            var bytes = Enumerable.Repeat((byte)0xFF, length).ToArray();
            for (var i = 0; i < digits.Length; i++)
            {
                // Even digit positions fill the high nibble and odd ones the low nibble.
                var shift = i % 2 == 0 ? 4 : 0;
                // Example: "123" turns byte 0 from FF to 1F, then to 12, and byte 1 from FF to 3F,
                // giving 12 3F FF. More than two digits per byte run past the array and throw.
                bytes[i / 2] = (byte)(bytes[i / 2] & ~(0x0F << shift) | (digits[i] - '0') << shift);
            }
            return bytes;
        }

        /// <summary>
        /// Numbers from 1 as bits of a bitmap: number 1 is bit 0 of the first byte.
        /// </summary>
        private static byte[] Bitmap(IEnumerable<int> numbers, int length)
        {
            // Starts zeroed, so every unlisted number stays clear; a duplicate number sets the
            // same bit again.
            var bitmap = new byte[length];
            foreach (var number in numbers)
            {
                if (number < 1 || number > length * 8)
                    throw new ArgumentOutOfRangeException(nameof(numbers), number, $"Numbers run from 1 to {length * 8}.");
                // Example: number 10 sets bit 1 of byte 1, which makes that byte 0x02.
                bitmap[(number - 1) / 8] |= (byte)(1 << (number - 1) % 8);
            }
            return bitmap;
        }

        #endregion

        #region Event log and names

        /// <summary>
        /// The whole event log, newest first.
        /// </summary>
        public IEnumerable<Event> ReadEvents()
        {
            // Starts from the index that asks the panel for its newest record.
            return ReadEventsFromIndex(Event.Newest);
        }

        /// <summary>
        /// The events older than the one with the given index, newest first.
        /// </summary>
        public IEnumerable<Event> ReadEventsFromIndex(int index)
        {
            var events = new List<Event>();
            // The log is a ring: reading stops at an empty record or when it comes round to the first event read.
            for (var next = ReadEvent(index); next != null && (events.Count == 0 || next.Index != events[0].Index);
                 next = ReadEvent(next.Index))
                events.Add(next);
            // Each record costs one request. A failure partway through throws, and the events read
            // so far are lost.
            return events;
        }

        private Event ReadEvent(int index)
        {
            // The index goes as three bytes, high first; e.g. 0x012345 goes as 01 23 45, and bits
            // above 24 are dropped.
            return Event.Parse(Request(ECommand.ReadEvent, (byte)(index >> 16), (byte)(index >> 8), (byte)index));
        }

        public Partition ReadPartition(int codePage, int number)
        {
            // Arguments are evaluated left to right, so the name is requested before the code page
            // is looked up; an unknown code page throws after the round trip.
            return new Partition(number, ReadName(PartitionName, number), Encoding.GetEncoding(codePage));
        }

        public Zone ReadZone(int codePage, int number)
        {
            return new Zone(number, ReadName(ZoneName, number), Encoding.GetEncoding(codePage));
        }

        public Output ReadOutput(int codePage, int number)
        {
            return new Output(number, ReadName(OutputName, number), Encoding.GetEncoding(codePage));
        }

        /// <summary>
        /// Only the low byte of the number is sent, so 257 would ask for number 1.
        /// </summary>
        private byte[] ReadName(byte deviceType, int number)
        {
            // Number 256 goes as 0.
            return Request(ECommand.ReadName, deviceType, (byte)number);
        }

        #endregion

        #region Connection

        /// <summary>
        /// Sends a command and returns the data of the panel's answer.
        /// </summary>
        private byte[] Request(ECommand command, params byte[] data)
        {
            // Held across the whole write and read, so answers cannot be paired with the wrong
            // request.
            lock (sync)
            {
                byte[] answer;
                try
                {
                    // Reuses the open client; it dials only when there is none or it is
                    // disconnected.
                    var stream = Connect();
                    var frame = IntegraFrame.Encode((byte)command, data);
                    stream.Write(frame, 0, frame.Length);
                    // Blocks until a whole frame with a valid checksum arrives, or the receive
                    // timeout fires.
                    answer = IntegraFrame.Read(stream);
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ArgumentException ||
                                          e is ObjectDisposedException)
                {
                    // Dropping the socket discards any half-read frame, so its leftover bytes
                    // cannot be taken as the next answer.
                    Close();
                    throw new ConnectionException($"The panel at {ip}:{port} did not answer: {e.Message}", e);
                }
                // A Result answer carries a result byte; 0x00 and 0xFF count as success and return
                // empty data.
                if (answer[0] == (byte)ECommand.Result)
                {
                    if (answer.Length < 2 || answer[1] != 0x00 && answer[1] != 0xFF)
                        throw new CommandRefusedException((byte)command, answer.Length < 2 ? -1 : answer[1]);
                    return new byte[0];
                }
                // An answer to a different command means the stream is out of step; closing forces
                // a fresh connection next time.
                if (answer[0] != (byte)command)
                {
                    Close();
                    throw new ConnectionException($"The panel answered command 0x{(byte)command:X2} with 0x{answer[0]:X2}.", null);
                }
                // Drops the command byte and keeps only the data.
                return answer.Skip(1).ToArray();
            }
        }

        private NetworkStream Connect()
        {
            if (client == null || !client.Connected)
            {
                Close();
                client = new TcpClient { ReceiveTimeout = TimeoutMilliseconds, SendTimeout = TimeoutMilliseconds };
                // Waiting on the asynchronous connect bounds connection time by the same timeout.
                var connecting = client.BeginConnect(ip, port, null, null);
                if (!connecting.AsyncWaitHandle.WaitOne(TimeoutMilliseconds))
                    throw new SocketException((int)SocketError.TimedOut);
                // Rethrows a failure of the connect itself, such as a refused connection.
                client.EndConnect(connecting);
            }
            return client.GetStream();
        }

        private void Close()
        {
            // Every caller holds sync, so this never races with a request in progress.
            client?.Close();
            client = null;
        }

        #endregion
    }
}
