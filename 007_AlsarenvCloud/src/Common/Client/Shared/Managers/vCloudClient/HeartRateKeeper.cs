/*
 * Keeps a login session alive by sending a heartbeat with the session id over the client leaf on a
 * background task, pausing between messages for the configured number of minutes. Start resets the
 * wait event and launches the loop, and Stop sets the stop flag and the event so that a pending
 * wait ends at once. Errors are logged and the loop goes on, unless the leaf reports being
 * offline, in which case the keeper stops itself.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudLink;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using Alsaren.IUS.Common.Client.Exceptions;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    internal class HeartRateKeeper
    {
        private readonly string _sessionId;
        private readonly ClientLeaf _clientLeaf;
        /// <summary>
        /// Volatile because Stop writes it from another thread while the loop reads it.
        /// </summary>
        private volatile bool _stopped;
        private readonly int _heartRate;
        /// <summary>
        /// Lets Stop cut the wait between beats short instead of waiting out the full interval.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        public HeartRateKeeper(string sessionId, ClientLeaf clientLeaf, int heartRate)
        {
            _sessionId = sessionId;
            _clientLeaf = clientLeaf;
            _heartRate = heartRate;
        }

        public void Start()
        {
            _waitEvent.Reset();
            _stopped = false;
            // Each call starts a new task that runs the loop.
            DoHeartRate();
        }

        public void Stop()
        {
            _stopped = true;
            _waitEvent.Set();
        }

        private void DoHeartRate()
        {
            Task.Run(() =>
            {
                while (!_stopped)
                {
                    try
                    {
                        // With no leaf, or a closed one, nothing is sent, but the loop keeps
                        // waiting and checking.
                        if (_clientLeaf != null && !_clientLeaf.IsClosed)
                        {
                            using (var message = MessagePool.GetMessage<HeartRateRequest>())
                            {
                                message.AccountSessionId = _sessionId;      //将当前账户登陆会话Id放入心跳信息中
                                var resutlMessage = _clientLeaf.Send(message, timeoutMilliSeoncd: 10000);
                                var result = ResultMessage.Convert(resutlMessage);
                                // A reply that isn't OK is turned into an exception so it goes
                                // through the same logging and offline check as a send failure.
                                if (CCR.OK != result)
                                {
                                    throw new InvalidDataException();
                                }
                            }
                        }
                       
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"DoHeartRate Exception:{e}");
                        // Stopping here ends the loop after this pass; the wait that follows
                        // returns at once because Stop set the event.
                        if (!_clientLeaf.Online)
                        {
                            Stop();
                        }
                        if (e is SendException)
                        {
                            // For a SendException, the inner exception is also logged on its own.
                            Logger.WriteLineError($"DoHeartRate error:{e.InnerException}");
                        }
                    }
                    // The interval is in minutes: a heart rate of 2 waits up to two minutes
                    // between messages. The event stays set after Stop until the next Start resets
                    // it.
                    _waitEvent.WaitOne(TimeSpan.FromMinutes(_heartRate));

                }
            });
        }
    }
}
