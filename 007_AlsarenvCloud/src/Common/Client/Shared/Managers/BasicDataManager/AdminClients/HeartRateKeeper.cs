using Alsaren.IUS.Common.Client.Exceptions;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// Sends a heartbeat for the session every few minutes on a background task until Stop is
    /// called.
    /// </summary>
    internal class HeartRateKeeper
    {
        private readonly string _sessionId;
        private readonly ClientLeaf _clientLeaf;
        private volatile bool _stopped;

        /// <summary>
        /// Stop sets this event to end the wait at once, so the loop can exit without waiting a
        /// full interval.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        private readonly int _heartRate;

        public event EventHandler AccessDenieded;

        public HeartRateKeeper(string sessionId, ClientLeaf clientLeaf, int heartRate)
        {
            _sessionId = sessionId;
            _clientLeaf = clientLeaf;
            _heartRate = heartRate;
        }

        /// <summary>
        /// Each call starts a new loop; calling it twice runs two loops.
        /// </summary>
        public void Start()
        {
            _stopped = false;
            _waitEvent.Reset();
            DoHeartRate();
        }

        /// <summary>
        /// Start resets the event, so a loop started after Stop still waits between beats.
        /// </summary>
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
                        var message = new HeartRateRequest { AccountSessionId = _sessionId };
                        var resultMessage = _clientLeaf.Send(message, 10000);
                        var result = ResultMessage.Convert(resultMessage);
                        // A null reply is treated as a failure; a nonzero result code means the
                        // server refuses the session.
                        if (result == null)
                        {
                            throw new InvalidDataException();
                        }
                        if (result.ResultCode != 0)
                        {
                            OnAccessDenieded();
                        }
                    }
                    catch (Exception e)
                    {
                        // Only SendException is logged; after any failure the loop carries on.
                        if (e is SendException)
                        {
                            Logger.WriteLineError($"DoHeartRate error:{e.InnerException}");
                        }
                    }
                    // The interval is in minutes: with a value of 2 the next beat follows 2
                    // minutes later unless Stop is called first.
                    _waitEvent.WaitOne(TimeSpan.FromMinutes(_heartRate));
                }
            });
        }

        /// <summary>
        /// Raised for each heartbeat the server answers with a nonzero result code.
        /// </summary>
        private void OnAccessDenieded()
        {
            AccessDenieded?.Invoke(this, EventArgs.Empty);
        }
    }
}
