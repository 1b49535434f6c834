// Stand-in for the INTEGRA panel's Ethernet module (see Panel.cs): the integration protocol's frames over TCP
// on 127.0.0.1, each client served on its own thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SatelPanel
{
    public sealed class PanelServer : IDisposable
    {
        private const byte Sync = 0xFE, Stuffing = 0xF0, End = 0x0D;
        private readonly TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        /// <param name="port">The port to listen on; 0 takes a free one (see <see cref="Port"/>).</param>
        public PanelServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public Panel Panel { get; } = new Panel();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Dispose()
        {
            listener.Stop();
            lock (clients)
                clients.ForEach(c => c.Close());
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // stopped
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    while (true)
                    {
                        var request = ReadFrame(stream);
                        // A frame with a wrong checksum gets no answer, as on the module.
                        if (request != null)
                        {
                            var answer = WriteFrame(Panel.Handle(request));
                            stream.Write(answer, 0, answer.Length);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
                // client gone
            }
        }

        private static int Checksum(List<byte> bytes, int count)
        {
            var crc = 0x147A;
            for (var i = 0; i < count; i++)
            {
                crc = ((crc << 1 | crc >> 15) & 0xFFFF) ^ 0xFFFF;
                crc = (crc + (crc >> 8) + bytes[i]) & 0xFFFF;
            }
            return crc;
        }

        /// <summary>
        /// The command and data of the next frame, or null when its checksum is wrong.
        /// </summary>
        private static byte[] ReadFrame(Stream stream)
        {
            int previous = 0, current = 0;
            while (previous != Sync || current != Sync)
            {
                previous = current;
                current = Next(stream);
            }
            var body = new List<byte>();
            while (true)
            {
                var b = Next(stream);
                // FE is followed by F0 inside a frame and by 0D at its end.
                if (b == Sync && Next(stream) == End)
                    break;
                body.Add(b);
            }
            var length = body.Count - 2;
            return length > 0 && Checksum(body, length) == (body[length] << 8 | body[length + 1])
                ? body.GetRange(0, length).ToArray()
                : null;
        }

        private static byte[] WriteFrame(byte[] body)
        {
            var bytes = new List<byte>(body);
            var crc = Checksum(bytes, bytes.Count);
            bytes.Add((byte)(crc >> 8));
            bytes.Add((byte)crc);
            var frame = new List<byte> { Sync, Sync };
            foreach (var b in bytes)
                frame.AddRange(b == Sync ? new[] { Sync, Stuffing } : new[] { b });
            frame.Add(Sync);
            frame.Add(End);
            return frame.ToArray();
        }

        private static byte Next(Stream stream)
        {
            var b = stream.ReadByte();
            if (b < 0)
                throw new EndOfStreamException();
            return (byte)b;
        }
    }
}
