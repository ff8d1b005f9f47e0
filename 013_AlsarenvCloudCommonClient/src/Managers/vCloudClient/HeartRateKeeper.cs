/*
 * Keeps a login session alive by sending a heart-rate request that carries the session id on a
 * background task, then sleeping for the configured number of minutes before sending the next one.
 * Start launches the loop. Stop sets a volatile flag and signals the shared wait handle, so the
 * loop ends after its current pass. A failed send or a non-OK reply is logged, and the loop stops
 * itself only when the connection reports it is offline.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Exceptions;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Login;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// HeartRateKeeper
    /// </summary>
    public class HeartRateKeeper
    {
        private readonly string _sessionId;
        private readonly ClientLeaf _clientLeaf;
        /// <summary>
        /// Read by the background loop and written by Start, Stop and the loop's error path;
        /// volatile so the loop thread sees a change made on another thread at its next check.
        /// </summary>
        private volatile bool _stopped;
        /// <summary>
        /// Shared by Stop and the loop wait, so setting it wakes a sleeping loop at once instead of
        /// waiting out the full interval. Start resets it, so a later Start waits out the interval
        /// again.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        /// <summary>
        /// Interval between requests in minutes, as passed to TimeSpan.FromMinutes in the loop; for
        /// example 3 gives one request about every three minutes.
        /// </summary>
        readonly int _heartRate = 0;
        /// <summary>
        /// HeartRateKeeper
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="clientLeaf"></param>
        /// <param name="heartRate"></param>
        public HeartRateKeeper(string sessionId, ClientLeaf clientLeaf, int heartRate)
        {
            _sessionId = sessionId;
            _clientLeaf = clientLeaf;
            _heartRate = heartRate;
        }

        /// <summary>
        /// 开启心跳
        /// </summary>
        public void Start()
        {
            // Without this reset, a handle left signalled by an earlier Stop would make every
            // WaitOne return at once, and requests would be sent back to back.
            _waitEvent.Reset();
            _stopped = false;
            DoHeartRate();
        }

        /// <summary>
        /// 停止心跳
        /// </summary>
        public void Stop()
        {
            _stopped = true;
            _waitEvent.Set();
        }

        /// <summary>
        /// 执行心跳
        /// </summary>
        private void DoHeartRate()
        {
            // The task is started and not awaited, so Start returns at once. The flag is checked
            // only at the top of each pass, so a Stop that lands during a send takes effect after
            // that send and its wait.
            var t = Task.Run(() =>
            {
                while (_stopped == false)
                {
                    try
                    {
                        // A null or closed leaf skips the send but not the wait, so the loop keeps
                        // polling until stopped.
                        if (_clientLeaf != null && _clientLeaf.IsClosed == false)
                        {
                            using (HeartRateRequest reqhr = MessagePool.GetMessage<HeartRateRequest>())
                            {
                                reqhr.AccountSessionId = _sessionId;
                                var m = _clientLeaf.Send(reqhr);
                                var result = ResultMessage.Convert(m);
                                if (CCR.OK != result)
                                {
                                    // A result other than OK is turned into an exception so it
                                    // follows the same logging path as a failed send.
                                    throw new InvalidDataException();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"DoHeartRate Exception:{ex}");
                        //若网络异常，停止心跳
                        if(_clientLeaf.Online == false) Stop();
                        if (ex is SendException)
                        {
                            Logger.WriteLineError($"DoHeartRate error:{ex.InnerException}");
                        }
                    }
                    _waitEvent.WaitOne(TimeSpan.FromMinutes(_heartRate));
                }
            });
        }
    }
}
