/*
 * Sends one request to a controller over TCP and returns the checked payload of its reply. Send
 * frames the routing bytes, payload and password, optionally encrypts the frame, and opens a fresh
 * socket for each attempt, with growing pauses after failures. The reply is optionally decrypted,
 * its echoed routing bytes, error flag and checksum are checked, and the declared number of
 * payload bytes is returned. Cryptography must be set whenever ShouldCryptography is true, since
 * both directions dereference it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Disposables;
using System.Threading;
using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Commands;
using TallaRen.ArmoGet.ArmoLib.LinqEx;

namespace TallaRen.GalvoLor.Communication
{
    sealed class Connector
    {
        #region internal static

        /// <summary>
        /// Static, so it turns the hex dumps of requests and replies on or off for every Connector
        /// at once.
        /// </summary>
        internal static bool ShouldLogging = true;

        #endregion

        #region public

        public Connector(ConnectionProperties connectionProperties)
        {
            Properties = connectionProperties;
        }

        public Cryptography? Cryptography { get; set; }

        public bool ShouldCryptography { get; set; }

        public RelevanceVersionAuditor? VersionAuditor { get; set; }

        public ConnectionProperties Properties { get; set; }

        public byte[] Send(ECommandType commandType, EGroupCommandType groupCommandType, ECommandAction action,
            IEnumerable<byte> data)
        {
            // Runs before anything is built or sent, so it can stop the request for this action.
            VersionAuditor?.CheckRelevanceVersion(action);

            var package = GeneratePackage(commandType, groupCommandType, action, data);
            if (ShouldLogging)
                Console.WriteLine($"Отсылаю пакет {DateTime.Now:HH:mm:ss.fff} : {BitConverter.ToString(package.ToArray())}");

            var answer = new List<byte>();

            // With three tries, a pause of 100 and a coefficient of 2, failures wait 100, 200 and
            // 400, and the third failure is rethrown after its wait. With a count of zero or less,
            // nothing is sent and the empty answer goes straight to parsing.
            var retryCount = Properties.RetryCount;
            var retryInterval = Properties.RetryInterval;

            while (retryCount > 0)
            {
                try
                {
                    answer = SendDataAndReceiveAnswer(package);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Сбой TCP обмена с контроллером: '{ex.GetType()}'|'{ex.Message}', задержка {retryInterval}, попыток {retryCount}");
                    Thread.Sleep(retryInterval);
                    retryCount--;
                    retryInterval *= Properties.RetryCoeff;
                    if (retryCount <= 0)
                    {
                        throw;
                    }
                    continue;
                }
                break;
            }

            if (ShouldLogging)
                Console.WriteLine($"Принимаю ответ {DateTime.Now:HH:mm:ss.fff} : {BitConverter.ToString(answer.ToArray())}");
            return ParseAnswer(commandType, groupCommandType, action, answer);
        }

        #endregion

        #region private

        private List<byte> GeneratePackage(ECommandType commandType, EGroupCommandType groupCommandType, ECommandAction action,
            IEnumerable<byte> data)
        {
            // The body holds the three routing bytes, the payload and the password. The frame
            // around it is the letters S and B, the body length as a ushort, the body, and the
            // checksum of the body alone.
            var body = new MessageWriter();
            body.Write((byte) commandType);
            body.Write((byte) groupCommandType);
            body.Write((byte) action);
            body.Write(data);
            body.Write(Properties.Password);

            var message = new MessageWriter();
            message.Write((byte) 'S');
            message.Write((byte) 'B');
            message.Write((ushort) body.Message.Count);
            message.Write(body.Message);
            message.Write(Crc16Ccitt.ComputeChecksumBytes(body.Message));

            return ShouldCryptography ? Cryptography!.Encrypt(message.Message) : message.Message;
        }

        private List<byte> SendDataAndReceiveAnswer(IEnumerable<byte> package)
        {
            var address = IPAddress.Parse(Properties.Ip);
            var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, false);
            
            socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.SendTimeout,Properties.SendTimeout);
            socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReceiveTimeout,Properties.ReceiveTimeout);
            try
            {
                AsyncConnect(socket, address, Properties.Port);

                if (socket.Send(package.ToArray()) != package.Count())
                {
                    throw new GalvoLorException(EErrors.SentAndReceivedBytesCountDoesntMatch);
                }

                var result = new List<byte>();
                var bytesReceived = 0;
                var buffer = new byte[1024];
                do
                {
                    // A read that fills the 1024-byte buffer means more may follow. A 1500-byte
                    // reply read as 1024 then 476 stops after the second read, while a reply of
                    // exactly 1024 bytes waits on one more Receive.
                    bytesReceived = socket.Receive(buffer);
                    result.AddRange(buffer.Take(bytesReceived));
                } while (bytesReceived == buffer.Length);

                return result;
            }
            finally
            {
                // Shutdown and Disconnect run only on a connected socket; Close runs after them
                // either way.
                socket.SafelyDoAction(item =>
                    {
                        if (!item.Connected)
                        {
                            return;
                        }
                        item.Shutdown(SocketShutdown.Both);
                        item.Disconnect(false);
                    }
                    , null);
                socket.Close();
            }
        }

        private byte[] ParseAnswer(ECommandType commandType, EGroupCommandType groupCommandType, ECommandAction action,
            IList<byte> answer)
        {
            var decrypt = ShouldCryptography ? Cryptography!.Decrypt(answer) : answer;

            var reader = new MessageReader(decrypt);

            // The reply starts with the echoed routing bytes, not with the S and B of the request
            // frame.
            if (reader.ReadByte() != (byte) commandType)
            {
                throw new GalvoLorException(EErrors.WrongCommandTypeAnswer);
            }

            if (reader.ReadByte() != (byte) groupCommandType)
            {
                throw new GalvoLorException(EErrors.WrongGroupCommandTypeAnswer);
            }

            if (reader.ReadByte() != (byte) action)
            {
                throw new GalvoLorException(EErrors.WrongCommandActionAnswer);
            }

            // If the error flag is set, two bytes are skipped and the next ushort is thrown as the
            // EErrors code.
            if (reader.ReadBool())
            {
                throw new GalvoLorException((EErrors) reader.Skip(2).ReadUshort());
            }

            // Only the length is kept; the ushort and int after it are read just to move past
            // them. The header checks come before the checksum, so a wrong header is reported even
            // when the checksum also fails.
            var length = reader.ReadUshort();
            reader.ReadUshort();
            reader.ReadInt();

            // The checksum is taken over the decrypted answer: the last two bytes against
            // everything before them.
            if (!decrypt.TakeLast(2).SequenceEqual(Crc16Ccitt.ComputeChecksumBytes(decrypt.SkipLast(2))))
            {
                throw new GalvoLorException(EErrors.CheckSumIsInvalid);
            }

            return reader.Dequeue(length);
        }

        /// <summary>
        /// If the connect finishes within ConnectTimeout, EndConnect raises any connection error.
        /// Otherwise DeviceConnectionFailed is thrown, and the caller's finally block closes the
        /// socket.
        /// </summary>
        private void AsyncConnect(Socket socket, IPAddress address, ushort port)
        {
            var asyncResult = socket.BeginConnect(address, port, null, null);

            if (asyncResult.AsyncWaitHandle.WaitOne(Properties.ConnectTimeout))
            {
                socket.EndConnect(asyncResult);
                return;
            }

            throw new GalvoLorException(EErrors.DeviceConnectionFailed);
        }
        #endregion
    }
}
