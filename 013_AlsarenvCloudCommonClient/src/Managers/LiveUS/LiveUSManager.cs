/*
 * Keeps a filtered and sorted copy of the account manager's live terminals, and exposes live
 * features of the cloud client to the UI. Each change, add or remove event from the account
 * manager rebuilds the whole list and then raises the matching event of this class. The
 * constructor resolves the shared managers through AppManager and picks a PC or mobile live
 * implementation by login source. It then subscribes the three account handlers and builds the
 * terminal previewer; disposal unsubscribes the handlers and disposes the live implementation.
 * Most other methods forward to _vCloudClientManager.Live or the account manager, adding a network
 * check, error logging or hint messages. GetNetworkState returns only what the last successful
 * SetNetworkState stored.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    internal class LiveUSManager : ClientManager, ILiveUSManager
    {
        private string _playingTerminalId;
        /// <summary>
        /// Written only by SetNetworkState; a failed call logs the error and keeps the previous
        /// value.
        /// </summary>
        LiveProtocol _liveProtocol;

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private readonly IMessageManager _messageManager;
        public IReadOnlyList<TerminalInfo> Terminals => _terminals;
        public IUltrasonicMachineLive UltrasonicMachineLive { get; }

        public bool IsRefreshingTerminals { get; private set; }

        public string ExportFilePath { get; set; }
        public TerminalPreviewer TerminalPreviewer { get; }

        public event EventHandler<int> TerminalsChanged;

        public event EventHandler<TerminalInfo> TerminalsAdd;

        public event EventHandler<TerminalInfo> TerminalsRemove;
        public event Action<string, string> EndRecordingAtTheEndOfLiveEventHandler;
        /// <summary>
        /// Always replaced with a new list, never changed in place, so a list already read through
        /// Terminals stays as it was.
        /// </summary>
        List<TerminalInfo> _terminals = new List<TerminalInfo>();
        public LiveUSManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Only the PC implementation also receives this manager.
            if (_platformManager.LoginSource == LoginSource.Computer)
                UltrasonicMachineLive = new PcUltrasonicMachineLive(_vCloudClientManager, this);
            else
                UltrasonicMachineLive = new MobileUltrasonicMachineLive(_vCloudClientManager);

            _accountManager.SearchLiveTerminalsChanged += OnTerminalsChanged;
            _accountManager.SearchLiveTerminalsAdd += OnTerminalsAdd;
            _accountManager.SearchLiveTerminalsRemove += OnTerminalsRemove;

            if (TerminalPreviewer == null)
            {
                // The previewer gets the CaptureCard string parameter from the system manager
                // together with a new PlayLive.
                var playLive = new PlayLive(true);
                var cardModel = AppManager.Instance.GetManager<ISystemManager>().GetParameter<StringParameter>("CaptureCard");
                TerminalPreviewer = new TerminalPreviewer(cardModel, playLive);
            }
        }

        /// <summary>
        /// The sort puts online terminals first, then terminals with live enabled, then terminals
        /// with camera live enabled, then those with the newest CreateTime. The argument 1 is the
        /// page index, the same value ShowMoreTerminals passes, so subscribers go back to the first
        /// page.
        /// </summary>
        void OnTerminalsChanged(object sender, bool needNotify)
        {
            // Sort order: online first, then scanner live enabled, then camera live enabled, then
            // newest CreateTime. Virtual devices are excluded here and in the add and remove
            // handlers.
            _terminals = _accountManager.LiveTerminals.Where(t => t.SupportLive && !t.IsVirtualDevice)
                                                      .OrderByDescending(t => t.IsOnline)
                                                      .ThenByDescending(t => t.TerminalLiveEnabled)
                                                      .ThenByDescending(t => t.CameraLiveEnabled)
                                                      .ThenByDescending(t => t.CreateTime)
                                                      .ToList();

            if (needNotify)
                TerminalsChanged?.Invoke(this, 1);
        }

        /// <summary>
        /// The event still carries the added terminal even when the filter drops it from
        /// _terminals, for example a virtual device.
        /// </summary>
        void OnTerminalsAdd(object sender, TerminalInfo terminalInfo)
        {
            _terminals = _accountManager.LiveTerminals.Where(t => t.SupportLive && !t.IsVirtualDevice)
                                                      .OrderByDescending(t => t.IsOnline)
                                                      .ThenByDescending(t => t.TerminalLiveEnabled)
                                                      .ThenByDescending(t => t.CameraLiveEnabled)
                                                      .ThenByDescending(t => t.CreateTime)
                                                      .ToList();

            TerminalsAdd?.Invoke(this, terminalInfo);
        }

        /// <summary>
        /// The removed terminal is passed on whether or not it was in the filtered list.
        /// </summary>
        void OnTerminalsRemove(object sender, TerminalInfo terminalInfo)
        {
            _terminals = _accountManager.LiveTerminals.Where(t => t.SupportLive && !t.IsVirtualDevice)
                .OrderByDescending(t => t.IsOnline)
                .ThenByDescending(t => t.TerminalLiveEnabled)
                .ThenByDescending(t => t.CameraLiveEnabled)
                .ThenByDescending(t => t.CreateTime)
                .ToList();

            TerminalsRemove?.Invoke(this, terminalInfo);
        }

        /// <summary>
        /// When no network interface is available, no request is made and the default terminal
        /// avatar bytes are returned.
        /// </summary>
        public async Task<byte[]> GetCoverImage(string fileToken, bool isThumb)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
                return await _accountManager.GetCoverImageAsync(fileToken, isThumb);

            return LoadImageHelper.LoadDefaultTerminalAvatar();
        }

        /// <summary>
        /// IsRefreshingTerminals is true only while the request is awaited and is reset in finally.
        /// Any exception is logged and reported as false.
        /// </summary>
        public async Task<bool> RefreshTerminalsAsync(string searchWord, bool changed = false)
        {
            try
            {
                IsRefreshingTerminals = true;
                return await _accountManager.RefreshTerminalsAsync(searchWord, changed);
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"RefreshTerminalsAsync request ex:{ex}");
                return false;
            }
            finally
            {
                IsRefreshingTerminals = false;
            }
        }

        /// <summary>
        /// Only terminals in the filtered list can be shared, because the display name comes from
        /// there; an unknown or filtered-out id does nothing and reports nothing.
        /// </summary>
        public void ShareTerminalVideo(ISharedTarget sharedTarget, string text, string terminalId)
        {
            var terminalInfo = _terminals.FirstOrDefault(x => x.Id == terminalId);
            if (terminalInfo != null)
            {
                var shareLiveMessageParameter = new ShareLiveMessageParameter(text, terminalId, terminalInfo.TerminalDisplayName);
                var shareContext = new ShareContext(sharedTarget, shareLiveMessageParameter);
                _messageManager.ShareMessage(shareContext);
            }
        }

        /// <summary>
        /// Raises TerminalsChanged only if items exist beyond the previous pages. Otherwise it
        /// returns the previous index without raising the event. With pageSize 20 and pageIndex 3,
        /// a count of 45 is greater than 40, so the event fires and 3 is returned; a count of 40
        /// returns 2. An empty list with pageIndex 1 returns 0.
        /// </summary>
        public int ShowMoreTerminals(int pageIndex, int pageSize)
        {
            var result = pageIndex;
            if (_terminals.Count > (pageIndex - 1) * pageSize)
            {
                TerminalsChanged?.Invoke(this, result);
            }
            else
            {
                result = pageIndex - 1;
            }

            return result;
        }

        protected override void OnDisposeManagedResource()
        {
            _accountManager.SearchLiveTerminalsChanged -= OnTerminalsChanged;
            _accountManager.SearchLiveTerminalsAdd -= OnTerminalsAdd;
            _accountManager.SearchLiveTerminalsRemove -= OnTerminalsRemove;
            UltrasonicMachineLive.Dispose();
        }

        /// <summary>
        /// An empty or null id returns null without any hint. A null result shows one hint, and
        /// TerminalNotOnlineException shows the offline hint; both return null. Other exceptions
        /// reach the caller.
        /// </summary>
        public TerminalInfo GetTerminalLiveInfo(string terminalId)
        {
            if (!string.IsNullOrEmpty(terminalId))
            {
                var ui = AppManager.Instance.GetManager<IUIManager>();
                try
                {
                    var terminalLiveInfo = _vCloudClientManager.Live.GetTerminalLiveInfo(terminalId);
                    if (terminalLiveInfo == null)
                        ui.ShowHintMessage("CanNotGetTheTerminalInfo");
                    return terminalLiveInfo;
                }
                catch (TerminalNotOnlineException)
                {
                    ui.ShowHintMessage("TerminalOffLine");
                }

            }

            return null;
        }

        public void SetNetworkState()
        {
            try
            {
                // Asks the server for the live protocol; GetNetworkState then returns the stored
                // value.
                _liveProtocol = _vCloudClientManager.Live.GetServerLiveProtocol();
                Logger.WriteLineInfo($"f Protocol:{_liveProtocol}");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SetNetworkState Error:{ex}");
            }
        }

        public LiveProtocol GetNetworkState()
        {
            return _liveProtocol;
        }

        public RtcTestInfo GetRtcTestInfo()
        {
            return _vCloudClientManager.Live.GetRtcTestInfo();
        }

        public RtmpTestInfo GetRtmpTestInfo()
        {
            return _vCloudClientManager.Live.GetRtmpTestInfo();
        }

        public List<string> GetUrlFromRequest(string UserId, string TerminalId, LoginSource Source, FeatureSource FeatureSource)
        {
            return _vCloudClientManager.Live.GetUrl(UserId, TerminalId, Source, FeatureSource);
        }

        /// <summary>
        /// Raises EndRecordingAtTheEndOfLiveEventHandler through the platform's main dispatcher, so
        /// subscribers run there and not on the caller's thread.
        /// </summary>
        public void EndRecordingAtTheEndOfLive(string recordFolderCachePath, string startRecordTime)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                EndRecordingAtTheEndOfLiveEventHandler?.Invoke(recordFolderCachePath, startRecordTime);
            });
        }
    }
}
