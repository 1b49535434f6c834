/*
 * Receives event packets that controllers push to a local TCP server and publishes them to
 * subscribers. Each Subscribe starts a long-running loop that opens the listener, retrying until
 * it succeeds. The loop then accepts one client at a time, cuts its stream into 72-byte packets,
 * checks each checksum and parses the packet into an Event. Disposing a subscription cancels the
 * loop and runs the completion action, and an exception that escapes the loop ends it and reaches
 * subscribers through OnError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using TallaRen.GalvoLor.Commands.LogServer;
using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Data;
using Gurock.SmartInspect;
using TallaRen.ArmoGet.ArmoLib.LinqEx;

namespace TallaRen.GalvoLor.Communication.Realtime
{
    public sealed class Listener : IObservable<Event>
    {
        private readonly Session? logSession;
        private readonly Action onCompleteAction;
        private readonly RealtimeConnectionProperties settings;
        /// <summary>
        /// Replaced in Start once it has been cancelled, so a stopped listener can be started
        /// again.
        /// </summary>
        private CancellationTokenSource tokenSource;

        private readonly Subject<Event> subject = new Subject<Event>();

        public Listener(RealtimeConnectionProperties settings, Action onCompleteAction, 
            Session? logSession)
        {
            this.settings = settings;
            this.onCompleteAction = onCompleteAction;
            this.logSession = logSession;
            tokenSource = new CancellationTokenSource();
        }

        public IDisposable Subscribe(IObserver<Event> observer)
        {
            // Runs on every call, so each direct subscription starts another loop on the same
            // address.
            Start();

            var list = new CompositeDisposable();
            list.Add(subject.Subscribe(observer));
            // Disposing the composite first cancels the loop, then runs the completion action.
            list.Add(Disposable.Create(Stop));
            list.Add(Disposable.Create(onCompleteAction));
            return list;
        }

        private void Start()
        {
            if (tokenSource.IsCancellationRequested)
            {
                tokenSource = new CancellationTokenSource();
            }

            var token = tokenSource.Token;
            Task.Factory.StartNew(() =>
                    {
                        Listen(token);
                    },
                    token, TaskCreationOptions.LongRunning, TaskScheduler.Default)
                .ContinueWith(item =>
                {
                    // A faulted loop is logged and reported to subscribers through OnError.
                    if (item.IsFaulted)
                    {
                        Console.WriteLine(item.Exception);
                        logSession?.LogException(item.Exception!);
                        subject.OnError(item.Exception!);
                    }
                });
        }

        private void Stop()
        {
            tokenSource.Cancel();
        }

        private void Listen(CancellationToken token)
        {
            // Retries every 500 ms; null means cancellation came before the listener could be
            // opened.
            var listener = RepeatWhileFail(CreateListener, 500, token);
            if (listener == null)
            {
                return;
            }

            try
            {
                do
                {
                    // Failed accepts are retried every 100 ms. Clients are served one by one on
                    // this thread, so cancellation is checked only between clients.
                    var tcpClient = RepeatWhileFail(() => listener.AcceptTcpClientAsync().WithWaitCancellation(token).Result, 100, token);
                    if (tcpClient == null)
                    {
                        return;
                    }

                    // A checksum or leftover-data error thrown here leaves the loop and faults the
                    // task.
                    ReceiveData(tcpClient);

                    token.WaitHandle.WaitOne(100);
                } while (!token.IsCancellationRequested);
            }
            finally
            {
                listener.SafelyDoAction(item => item.Stop(), null);
            }
        }

        private void ReceiveData(TcpClient tcpClient)
        {
            try
            {
                // Buffer for reading data
                var bytes = new byte[72];
                var memory = new List<byte>();

                // Enter the listening loop.
                using var stream = tcpClient.GetStream();
                int bytesRead;
                // Each read takes at most 72 bytes while fewer than 72 are held, so at most one
                // packet completes per read. For example, reads of 50 and 50 hold 100 bytes, which
                // yields one packet and keeps 28.
                while ((bytesRead = stream.Read(bytes, 0, 72)) != 0)
                {
                    memory.AddRange(bytes.Take(bytesRead));

                    // если накопилось больше данных, чем требуется для пакета - отправляем на обработку
                    if (memory.Count >= 72)
                    {
                        var list = memory.Take(72).ToList();
                        memory = memory.Skip(72).ToList();
                        
                        // The last two bytes must match the checksum of the first 70.
                        if (!list.TakeLast(2).SequenceEqual(Crc16Ccitt.ComputeChecksumBytes(list.SkipLast(2))))
                        {
                            throw new GalvoLorException(EErrors.CheckSumIsInvalid);
                        }
                        
                        subject.OnNext(ReadMessageCommand.Parse(list));
                    }
                }

                // В memory недопустимо что-либо накапливать, если сервер присылает некорректные пакеты или передает их частично - это ошибка
                if (memory.Count > 0)
                {
                    throw new GalvoLorException(EErrors.UnexpectedDataFromNetwork);
                }
            }
            finally
            {
                tcpClient.SafelyDoAction(item => item.Close(), null);
            }
        }

        /// <summary>
        /// Swallows any exception from the action, waits the given time or until cancellation, and
        /// tries again. It tries at least once even when already cancelled, and once cancelled it
        /// returns the type's default, which is null for the listener and the client.
        /// </summary>
        private static T? RepeatWhileFail<T>(Func<T> action, int timeoutInMilliseconds, CancellationToken token)
        {
            do
            {
                try
                {
                    return action.Invoke();
                }
                catch (Exception)
                {
                }

                token.WaitHandle.WaitOne(timeoutInMilliseconds);
            } while (!token.IsCancellationRequested);

            return default!;
        }

        private TcpListener CreateListener()
        {
            var listener = new TcpListener(settings.ServerIp, settings.ServerPort);
            // Set before Start, which binds the socket, so the option applies to that bind.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            return listener;
        }
    }
}
