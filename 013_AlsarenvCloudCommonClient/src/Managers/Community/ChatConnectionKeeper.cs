/*
 * Keeps a heartbeat to the live service for one room and account over its own TCP client leaf and
 * reports failure through two events. Start, optionally after 5 s, queues ExecuteDoCheck on the
 * thread pool; each run sends one heartbeat with a 10 s timeout, handles the outcome, waits the
 * check interval on _waitEvent and queues the next run. Stop sets _stopped, wakes that wait and
 * closes the leaf, and the flag is checked again after each wait so the loop ends.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    internal class ChatConnectionKeeper
    {
        public event EventHandler ClientLeafClosed;

        /// <summary>
        /// 三次心跳无响应或者一次返回没有roomid和accountid
        /// </summary>
        public event EventHandler Offlined;

        /// <summary>
        /// Opened in the constructor and set to null by Stop; every heartbeat goes through it.
        /// </summary>
        private ClientLeaf _clientLeaf;

        private volatile bool _stopped; // to control loop stop

        /// <summary>
        /// Becomes true on an OK reply and false on any exception; a null or non-OK reply leaves it
        /// unchanged.
        /// </summary>
        private bool _heartBeatAlive;

        /// <summary>
        /// Seconds to wait between heartbeats.
        /// </summary>
        private int _chechInterminal = 3;

        /// <summary>
        /// A retry budget, not a time: reset to 2 on each OK reply and decremented on each failed
        /// send.
        /// </summary>
        private int _heartBeatInterval = 2;

        private IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// Set only by Stop, so the wait between heartbeats is cut short when the keeper stops.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        private readonly string _accountId;

        private readonly IUIManager _uiManager;

        private readonly string _roomId;

        /// <summary>
        /// Expects the service URL as host:port split on ':'; a value such as host:9000 connects to
        /// host on port 9000. If the first leaf is not online it tries one fresh leaf and throws
        /// when that is offline too, so callers must handle construction failure.
        /// </summary>
        public ChatConnectionKeeper(string roomId, string accountId)
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            var url = _vCloudClientManager.LiveTalking.GetLiveServiceUrl();
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("Url");
            }
            var ipPort = url.Split(':');
            var ip = ipPort[0];
            var port = Convert.ToInt32(ipPort[1]);

            var tcp = new TcpCreator(ip, port);
            _clientLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Normal, tcp);
            if (!_clientLeaf.Online)
            {
                _clientLeaf.Close();
                _clientLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Normal, tcp);
                if (!_clientLeaf.Online)
                {
                    throw new Exception("RtcClient not connect");
                }
            }
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _roomId = roomId;
            _accountId = accountId;
        }

        /// <summary>
        /// async void returns to the caller at the first await, so the 5 s delay does not block it;
        /// with isDelay false the first check is queued at once.
        /// </summary>
        public async void Start(bool isDelay = true)
        {
            _stopped = false;
            Logger.WriteLineInfo($"Chat connection keeper is started for room: {_roomId}, isDelay{isDelay}");
            if (isDelay)
            {
                await Task.Delay(5000);
            }
            DoCheck();
        }

        public void Stop()
        {
            _stopped = true;
            _waitEvent.Set();
            Logger.WriteLineInfo("Chat connection keeper is stopped for room: " + _roomId);
            if (_clientLeaf != null)
            {
                _clientLeaf.Close();
                _clientLeaf = null;
            }
        }

        public bool HeartBeatAlive => _heartBeatAlive;

        private void ExecuteDoCheck()
        {
            try
            {
                using (var request = new LiveHeartRateRequest { RoomId = _roomId, SubscriberId = _accountId })
                {
                    // A null result counts as no reply; any reply is checked with
                    // ResultMessage.Convert against CCR.OK.
                    var result = _clientLeaf.Send(request, timeout: 10000);

                    var shouldOffline = false;

                    if (result == null)
                    {
                        Logger.WriteLineInfo("OnOfflined called since result null");
                        shouldOffline = true;
                    }
                    else if (ResultMessage.Convert(result) == CCR.OK)
                    {
                        _heartBeatInterval = 2; //每次成功的心跳需要重新设置最大重试次数
                        _heartBeatAlive = true;
                    }
                    else
                    {
                        Logger.WriteLineInfo($"Offline occurred sinc none ok result." +
                                             $"roomid: {_roomId}, subscriberid:{_accountId}, " +
                                             $"message result: {result?.ToString()}, {result?.GetType()}");

                        shouldOffline = true;
                    }

                    // A bad reply closes the leaf and raises Offlined unless stopped, and the code
                    // below still schedules the next check.
                    if (shouldOffline)
                    {
                        
                        if (_clientLeaf.Online)
                        {
                            _clientLeaf.Close();
                        }
                        if (!_stopped)
                        {
                            Logger.WriteLineInfo("OnOfflined called since shouldStop");
                            OnOfflined();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ChatConnectionKeeper ExecuteDoCheck error:{ex}");
                _heartBeatAlive = false;
                // Exception path: the first failure shows a warning hint, and if the leaf is
                // already closed at that point ClientLeafClosed is raised and the loop ends,
                // leaving the next step to the owner.
                if (!_stopped & _clientLeaf != null)
                {
                    if (_heartBeatInterval == 2)
                    {
                        _uiManager.ShowHintMessage("ChatLiveHeartbeatWarning");
                    }
                    if (_clientLeaf.IsClosed || !_clientLeaf.Online)
                    {
                        if (_heartBeatInterval == 2)
                        {
                            ClientLeafClosed(this, null);
                            return;
                        }
                    }
                    // Trace with the budget at 2 on an open leaf: the first failure leaves 1, the
                    // second leaves 0, the third reaches this branch, shows the down hint, raises
                    // Offlined and ends the loop by returning before the reschedule.
                    if (_heartBeatInterval <= 0)
                    {
                        _uiManager.ShowHintMessage("ChatLiveHeartbeatDown");
                        OnOfflined();
                        return;
                    }
                    // Each failure costs one retry, for example 2, then 1, then 0, and at 0 the
                    // next failure goes offline, whether the leaf is still open or not.
                    _heartBeatInterval--;
                }
            }
            if (!_stopped)
            {
                _waitEvent.WaitOne(TimeSpan.FromSeconds(_chechInterminal));
                // Checked again after the wait because Stop may have run during it.
                if (!_stopped)
                {
                    if (_chechInterminal == 0)
                    {
                        _chechInterminal = 3;
                    }
                    DoCheck();
                }
            }
        }

        /// <summary>
        /// Each check runs as a new thread-pool task, so a reschedule never runs on the caller's
        /// thread.
        /// </summary>
        private void DoCheck()
        {
            Task.Run(ExecuteDoCheck);
        }

        private void OnOfflined()
        {
            Logger.WriteLineInfo("Connection keeper is offline");
            Offlined?.Invoke(this, EventArgs.Empty);
        }
    }
}
