// Stand-in for the GalvoLor test bench, the device that drives a controller's inputs and readers in tests, which
// is not here. It listens on 127.0.0.1 (port 49408 unless told otherwise) for one request per connection in the
// controller's frame ('S','B', length, body, CRC16 of the body; the body is type 0x12, group 0x21, action,
// data, with no password) and answers in the controller's reply format. It keeps its outputs 0-16 on or off, and
// puts what its readers send on the wire as Wiegand frames: a card as a 26, 34 or 64 bit frame with its two
// parity bits, a PIN key as a 4-bit frame, a raw code as the given number of bits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Communication;

namespace GalvoLorTestBench
{
    /// <summary>
    /// One frame a reader sent: its bits, first sent bit highest.
    /// </summary>
    public sealed class WiegandFrame
    {
        public ushort Reader { get; set; }

        public int Length { get; set; }

        public ulong Bits { get; set; }
    }

    public sealed class TestBench : IDisposable
    {
        private const byte CommandType = 0x12, GroupCommandType = 0x21;
        private const byte SendCode = 0x71, SendCard = 0x72, Activate = 0x73, Deactivate = 0x74, Reset = 0x75;
        private const byte Pin = 0x01, Card26 = 0x04, Card34 = 0x05, Card64 = 0x06;
        private const int OutputsCount = 17;
        private readonly object sync = new object();
        private readonly bool[] outputs = new bool[OutputsCount];
        private readonly List<WiegandFrame> frames = new List<WiegandFrame>();
        private readonly TcpListener listener;
        private volatile bool disposed;

        public TestBench(IPAddress ip, int port)
        {
            listener = new TcpListener(ip, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public bool IsOutputOn(int output)
        {
            lock (sync)
            {
                return outputs[output];
            }
        }

        /// <summary>
        /// The frames sent so far, oldest first.
        /// </summary>
        public List<WiegandFrame> Frames
        {
            get
            {
                lock (sync)
                {
                    return frames.ToList();
                }
            }
        }

        public void Dispose()
        {
            disposed = true;
            listener.Stop();
        }

        private void Serve()
        {
            while (!disposed)
            {
                try
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        stream.ReadTimeout = 5000;
                        var request = new BinaryReader(stream);
                        var header = ReadExactly(request, 4);
                        var body = ReadExactly(request, BitConverter.ToUInt16(header, 2));
                        var answer = Answer(body, ReadExactly(request, 2));
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception exception) when (disposed || exception is IOException || exception is SocketException)
                {
                    // A broken request gets no answer.
                }
            }
        }

        private byte[] Answer(byte[] body, byte[] crc)
        {
            var reply = new MessageWriter();
            reply.Write(body.Take(3));
            try
            {
                if (body.Length < 3 || !crc.SequenceEqual(Crc16Ccitt.ComputeChecksumBytes(body)))
                {
                    throw new GalvoLorException(EErrors.CheckSumIsInvalid);
                }

                if (body[0] != CommandType || body[1] != GroupCommandType)
                {
                    throw new GalvoLorException(EErrors.CommandNotProcessed);
                }

                var data = body.Skip(3).ToArray();
                lock (sync)
                {
                    Execute(body[2], data);
                }

                reply.Write(false);
                reply.Write((ushort) 0);
                reply.Write((ushort) data.Length);
                reply.Write(0);
            }
            catch (GalvoLorException exception)
            {
                reply.Write(true);
                reply.Write((ushort) 0);
                reply.Write((ushort) exception.Error);
                reply.Write((int) exception.Error);
            }

            reply.Write(Crc16Ccitt.ComputeChecksumBytes(reply.Message));
            return reply.Message.ToArray();
        }

        /// <summary>
        /// Each request has its fixed size: 13 bytes for code, card and activate, 6 for deactivate, 7
        /// for reset.
        /// </summary>
        private void Execute(byte action, byte[] data)
        {
            var reader = new MessageReader(data);
            switch (action)
            {
                case SendCode when data.Length == 13:
                    var codeReader = reader.Skip(1).ReadUshort();
                    var length = reader.ReadUshort();
                    var code = reader.ReadUlong();
                    Send(codeReader, length, length >= 64 ? code : code & ((1UL << length) - 1));
                    break;
                case SendCard when data.Length == 13:
                    Card(reader.Skip(1).ReadUshort(), reader.ReadUshort(), reader.ReadUlong());
                    break;
                case Activate when data.Length == 13:
                    outputs[Output(reader.Skip(1).ReadByte())] = true;
                    break;
                case Deactivate when data.Length == 6:
                    outputs[Output(reader.Skip(1).ReadByte())] = false;
                    break;
                case Reset when data.Length == 7:
                    Array.Clear(outputs, 0, outputs.Length);
                    break;
                default:
                    throw new GalvoLorException(EErrors.CommandNotProcessed);
            }
        }

        private static int Output(byte output)
        {
            return output < OutputsCount ? output : throw new GalvoLorException(EErrors.WrongRelayNumber);
        }

        /// <summary>
        /// A PIN key goes as 4 bits. A card goes as even parity of the first half of its bits, the bits,
        /// and odd parity of the second half.
        /// </summary>
        private void Card(ushort reader, ushort format, ulong value)
        {
            if (format == Pin)
            {
                Send(reader, 4, value & 0xF);
                return;
            }

            var length = format == Card26 ? 26 : format == Card34 ? 34 : format == Card64 ? 64 : 0;
            if (length == 0)
            {
                throw new GalvoLorException(EErrors.CommandNotProcessed);
            }

            var half = (length - 2) / 2;
            var bits = value & ((1UL << (length - 2)) - 1);
            var evenParity = (ulong) (Ones(bits >> half) % 2);
            var oddParity = 1UL - (ulong) (Ones(bits & ((1UL << half) - 1)) % 2);
            Send(reader, length, evenParity << (length - 1) | bits << 1 | oddParity);
        }

        private static int Ones(ulong bits)
        {
            var count = 0;
            for (; bits != 0; bits &= bits - 1)
            {
                count++;
            }

            return count;
        }

        private void Send(ushort reader, int length, ulong bits)
        {
            frames.Add(new WiegandFrame { Reader = reader, Length = length, Bits = bits });
        }

        private static byte[] ReadExactly(BinaryReader reader, int count)
        {
            var bytes = reader.ReadBytes(count);
            return bytes.Length == count ? bytes : throw new IOException("Closed");
        }
    }
}
