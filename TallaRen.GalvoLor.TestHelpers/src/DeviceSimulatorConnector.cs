/*
 * Frames a command for the device simulator, sends it over a new TCP connection and validates the
 * reply. Send is the only entry point: it builds the package, exchanges it, logs both directions
 * to the console with timestamps and parses the answer, throwing on any mismatch. Each call opens
 * and closes its own socket, so no connection state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.TestHelpers
{
    internal sealed class DeviceSimulatorConnector
    {
        private const byte CommandType = 0x12;
        private const byte GroupCommandType = 0x21;

        public DeviceSimulatorConnector(ConnectionProperties connectionProperties)
        {
            Properties = connectionProperties;
        }

        private ConnectionProperties Properties { get; }

        /// <summary>
        /// When the configured IP is the literal text "null", the call is logged and skipped, so
        /// nothing is sent or checked.
        /// </summary>
        public void Send(byte action, IEnumerable<byte> data)
        {
            if (Properties.Ip == "null")
            {
                Console.WriteLine("Simulator IP = null. Отправка пропущена");
                return;
            }

            var requestBytes = GeneratePackage(action, data);
            Console.WriteLine($"Simulator Отсылаю пакет {DateTime.Now:HH:mm:ss.fff} : {BitConverter.ToString(requestBytes.ToArray())}");
            var responseBytes = SendDataAndReceiveAnswer(requestBytes);
            Console.WriteLine($"Simulator Принимаю ответ {DateTime.Now:HH:mm:ss.fff} : {BitConverter.ToString(responseBytes.ToArray())}");
            ParseAnswer(action, responseBytes);
        }

        /// <summary>
        /// The inner message is command type, group type, action and payload. The outer frame puts
        /// 'S', 'B' and the inner length as a ushort in front of it, then appends the CRC of the
        /// inner message only. For example, a 7-byte payload gives a 10-byte inner message, so the
        /// length field holds 10.
        /// </summary>
        private static List<byte> GeneratePackage(byte action, IEnumerable<byte> data)
        {
            var innerWriter = new MessageWriter();
            innerWriter.Write(CommandType);
            innerWriter.Write(GroupCommandType);
            innerWriter.Write(action);
            innerWriter.Write(data);

            var outerWriter = new MessageWriter();
            outerWriter.Write((byte) 'S');
            outerWriter.Write((byte) 'B');
            outerWriter.Write((ushort) innerWriter.Message.Count);
            outerWriter.Write(innerWriter.Message);
            outerWriter.Write(Crc16Ccitt.ComputeChecksumBytes(innerWriter.Message));

            return outerWriter.Message;
        }

        private IList<byte> SendDataAndReceiveAnswer(List<byte> package)
        {
            IPAddress ip = IPAddress.Parse(Properties.Ip);
            var socket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, false);
            socket.Connect(ip, Properties.Port);
            try
            {
                if (socket.Send(package.ToArray()) != package.Count)
                    throw new GalvoLorException(EErrors.SentAndReceivedBytesCountDoesntMatch);
                var receivedBytes = new List<byte>();
                int bytesReceived;
                var buffer = new byte[1024];
                // Reading continues only while a read fills the whole 1024-byte buffer. A
                // 1500-byte reply that arrives as 1024 then 476 bytes ends after the second read.
                do
                {
                    bytesReceived = socket.Receive(buffer);
                    receivedBytes.AddRange(buffer.Take(bytesReceived));
                } while (bytesReceived == buffer.Length);

                return receivedBytes;
            }
            finally
            {
                // The socket is disconnected and closed even when sending or receiving throws.
                socket.SafelyDoAction(item =>
                {
                    item.Disconnect(false);
                });
                socket.Close();
            }
        }

        private static void ParseAnswer(byte action, IList<byte> answer)
        {
            var reader = new MessageReader(answer);

            if (reader.ReadByte() != CommandType) //*CmdType
                throw new GalvoLorException(EErrors.WrongCommandTypeAnswer);
            if (reader.ReadByte() != GroupCommandType) //*CmdGroup          
                throw new GalvoLorException(EErrors.WrongGroupCommandTypeAnswer);
            if (reader.ReadByte() != action) //*CmdActionType            
                throw new GalvoLorException(EErrors.WrongCommandActionAnswer);
            //параметр error (bool/uint)
            if (reader.ReadBool())
                throw new Exception($"Error number {reader.Skip(2).ReadUshort()}");
            reader.ReadUshort(); // кол-во считанных данных 
            reader.ReadUshort(); // кол-во записанных данных 
            reader.ReadInt(); // dwResult

            // The checksum covers every byte of the answer except the last two, which must equal
            // the computed CRC. It is checked only after the header fields, so an error reported
            // by the device throws before the checksum is looked at.
            if (!answer.TakeLast(2).SequenceEqual(Crc16Ccitt.ComputeChecksumBytes(answer.SkipLast(2))))
                throw new GalvoLorException(EErrors.CheckSumIsInvalid);
        }
    }
}
