/*
 * Keeps a live-talking session alive by sending a heartbeat for one chat table and account over
 * the given leaf about every three seconds on a background task. Start launches the loop and Stop
 * ends it, waking the wait at once. A failure, meaning an exception or any reply other than
 * CCR.OK, asks the live-talking manager from AppManager to stop live talking, then stops the loop
 * and logs.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class LiveTalkingHeartrateKeeper
    {
        private readonly ILiveTalkingManager _liveTalkingManager;
        private readonly ClientLeaf _clientLeaf;
        private readonly string _chatTableId;
        private readonly string _accountId;
        /// <summary>
        /// Volatile because the background loop reads it while Start and Stop write it from other
        /// threads.
        /// </summary>
        private volatile bool _stopped;
        /// <summary>
        /// Lets Stop wake the loop at once instead of waiting out the interval. Start resets it,
        /// so a later Start waits out the interval again.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        /// <summary>
        /// Seconds to wait between heartbeats.
        /// </summary>
        private readonly int _heartRate = 3;
        public LiveTalkingHeartrateKeeper(ClientLeaf clientLeaf, string chatTableId, string accountId)
        {
            _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            _clientLeaf = clientLeaf;
            _chatTableId = chatTableId;
            _accountId = accountId;
        }
        public void Start()
        {
            _stopped = false;
            _waitEvent.Reset();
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
                        using (var request = MessagePool.GetMessage<LiveTalkingHeartRateRequest>())
                        {
                            request.AccountId = _accountId;
                            request.ChatTableId = _chatTableId;
                            var message = _clientLeaf.Send(request);
                            var result = ResultMessage.Convert(message);
                            // A non-OK result is turned into an exception so it takes the same
                            // shutdown path as a send failure.
                            if (CCR.OK != result)
                            {
                                throw new InvalidDataException();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Stop has already set the event by the time the wait below runs, so after
                        // a failure the loop exits at once instead of waiting three seconds.
                        _liveTalkingManager.StopLivetalkingWhenLogOff();
                        Stop();
                        Alsaren.IUS.Common.Log.Logger.WriteLineError($"DoLiveTalkingHeartRate Exception:{ex}");
                        if (ex is Alsaren.IUS.Common.Client.Exceptions.SendException)
                        {
                            Alsaren.IUS.Common.Log.Logger.WriteLineError($"DoLiveTalkingHeartRate error:{ex.InnerException}");
                        }
                    }
                    // Returns early when Stop signals the event; otherwise it waits the full
                    // interval before the next heartbeat.
                    _waitEvent.WaitOne(TimeSpan.FromSeconds(_heartRate));
                }
            });
        }
    }
}
