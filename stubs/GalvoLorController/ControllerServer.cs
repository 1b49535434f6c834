// Part of the GalvoLor controller stand-in (see Controller.cs): the controller's network side. It listens on the
// descriptor's address and port for one request per connection - 'S','B', body length, body (type, group, action,
// data, password), CRC16 of the body, all encrypted while encryption is on - checks CRC and password, and answers
// type, group, action, error flag, payload length, a second word (bytes taken, or the error code), a result
// word, the payload and a CRC16 of all that, encrypted the same way. A restart takes it off the network for the
// boot time and brings it back on the descriptor's address. A second thread pushes new events to the server
// endpoint, all waiting events over one connection, retrying until they are taken.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Communication;

namespace GalvoLorController
{
    public sealed class ControllerServer : IDisposable
    {
        private const int MaxFrameSize = 4096;
        private readonly TimeSpan bootTime;
        private TcpListener listener;
        private volatile bool disposed;

        public ControllerServer(ControllerSettings settings)
        {
            bootTime = settings.BootTime;
            Controller = new Controller(settings);
            Listen();
            Controller.Port = Port;
            new Thread(Serve) { IsBackground = true }.Start();
            new Thread(Push) { IsBackground = true }.Start();
        }

        public Controller Controller { get; }

        public int Port => ((IPEndPoint) listener.LocalEndpoint).Port;

        public void Dispose()
        {
            disposed = true;
            listener.Stop();
        }

        private void Listen()
        {
            listener = new TcpListener(Controller.Ip, Controller.Port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
        }

        private void Serve()
        {
            while (!disposed)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception exception) when (disposed || exception is SocketException)
                {
                    continue;
                }

                using (client)
                {
                    try
                    {
                        Answer(client.GetStream());
                    }
                    catch (Exception exception) when (exception is IOException || exception is GalvoLorException)
                    {
                        // A broken or unreadable request gets no answer.
                    }
                }

                if (Controller.IsRestartRequested)
                {
                    listener.Stop();
                    Thread.Sleep(bootTime);
                    Controller.Reboot();
                    if (!disposed)
                    {
                        Listen();
                    }
                }
            }
        }

        private void Answer(NetworkStream stream)
        {
            stream.ReadTimeout = 5000;
            var crypto = Controller.Crypto;
            var frame = new MessageReader(ReadFrame(new BinaryReader(stream), crypto));
            if (frame.ReadByte() != 'S' || frame.ReadByte() != 'B')
            {
                return;
            }

            var body = frame.Dequeue(frame.ReadUshort());
            var crc = frame.Dequeue(2);
            var request = new MessageReader(body);
            var type = request.ReadByte();
            var group = request.ReadByte();
            var action = request.ReadByte();
            var reply = new MessageWriter();
            reply.Write(type);
            reply.Write(group);
            reply.Write(action);
            try
            {
                if (!crc.SequenceEqual(Crc16Ccitt.ComputeChecksumBytes(body)))
                {
                    throw new GalvoLorException(EErrors.CheckSumIsInvalid);
                }

                var data = request.Dequeue(body.Length - 7);
                if (request.ReadUint() != Controller.Password)
                {
                    throw new GalvoLorException(EErrors.WrongPassword);
                }

                var payload = type == Controller.ServiceCommand
                    ? Controller.Execute(group, action, data)
                    : throw new GalvoLorException(EErrors.CommandNotProcessed);
                reply.Write(false);
                reply.Write((ushort) payload.Count);
                reply.Write((ushort) data.Length);
                reply.Write(0);
                reply.Write(payload);
            }
            catch (GalvoLorException exception)
            {
                var error = exception.Error > 0 ? exception.Error : EErrors.CommandNotProcessed;
                reply.Write(true);
                reply.Write((ushort) 0);
                reply.Write((ushort) error);
                reply.Write((int) error);
            }

            reply.Write(Crc16Ccitt.ComputeChecksumBytes(reply.Message));
            var answer = crypto == null ? reply.Message : crypto.Encrypt(reply.Message);
            stream.Write(answer.ToArray(), 0, answer.Count);
            Controller.AfterReply();
        }

        /// <summary>
        /// A plain frame is read by its length field. An encrypted one is read block by block until the
        /// blocks decrypt to a whole frame.
        /// </summary>
        private static IList<byte> ReadFrame(BinaryReader request, Cryptography crypto)
        {
            if (crypto == null)
            {
                var header = ReadExactly(request, 4);
                return header.Concat(ReadExactly(request, BitConverter.ToUInt16(header, 2) + 2)).ToList();
            }

            var cipher = new List<byte>();
            while (cipher.Count < MaxFrameSize)
            {
                cipher.AddRange(ReadExactly(request, 16));
                try
                {
                    var plain = crypto.Decrypt(cipher);
                    if (plain.Count >= 4 && plain.Count == BitConverter.ToUInt16(new[] { plain[2], plain[3] }, 0) + 6)
                    {
                        return plain;
                    }
                }
                catch (CryptographicException)
                {
                }
            }

            throw new IOException("No frame");
        }

        private static byte[] ReadExactly(BinaryReader reader, int count)
        {
            var bytes = reader.ReadBytes(count);
            return bytes.Length == count ? bytes : throw new IOException("Closed");
        }

        private void Push()
        {
            while (!disposed)
            {
                var packets = Controller.PendingPackets(out var server);
                if (packets.Count > 0)
                {
                    try
                    {
                        using (var client = new TcpClient(server.AddressFamily))
                        {
                            if (client.ConnectAsync(server.Address, server.Port).Wait(1000))
                            {
                                var stream = client.GetStream();
                                packets.ForEach(item => stream.Write(item, 0, item.Length));
                                Controller.Pushed(packets.Count);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Not taken: tried again on the next round.
                    }
                }

                Thread.Sleep(200);
            }
        }
    }
}
