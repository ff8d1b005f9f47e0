/*
 * Presents a two-channel live view of a terminal: the terminal stream comes through the base
 * class, and a camera stream and shared interactive boards for chat members are added here.
 * Changes to the local board's JSON are sent to the members through the RTC chat live manager.
 * Boards arriving from that manager for the same ChatSubscriberId are added or updated in
 * OtherInteractiveBoards on the main dispatcher. Refresh progress events from the manager drive
 * the retry text, both video statuses and the visibility of a manual refresh control, and
 * RefreshTerminalLive replays the last refresh request. Handlers are attached when going live and
 * detached when leaving live or on dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class UsDualChannelPlayerViewModel : UsLivePlayerViewModelBase, IRTCChatMemberViewModel, IDisposable
    {
        private string _refreshStatus;
        private string _smallPlayerHideTitle = "CameraLive";
        private readonly IRtcChatLiveManager _rtcChatManager;
        /// <summary>
        /// Held around the dispatcher call in OnRefreshStatusChanged so that refresh notifications
        /// are handed to the main dispatcher one at a time.
        /// </summary>
        private readonly object _refreshStatusLock = new object();
        /// <summary>
        /// The last refresh info received. RefreshTerminalLive takes the room, terminal and message
        /// ids from it and does nothing while it is null.
        /// </summary>
        private RefreshStatusInfo _currentRefreshInfo;
        private InteractiveBoardViewModel _myInteractiveBoard;

        #region Events
        public event EventHandler<VideoFrameData> CameraFrameDataReceived;
        #endregion

        #region public Partial
        /// <summary>
        /// View show title
        /// </summary>
        public string SmallPlayerHideTitle
        {
            get => _smallPlayerHideTitle;
            set
            {
                if (_smallPlayerHideTitle != value)
                {
                    _smallPlayerHideTitle = value;
                    OnPropertyChanged(() => SmallPlayerHideTitle);
                }
            }
        }

        public bool IsInTerminalLive { get; set; }

        public InteractiveBoardViewModel MyInteractiveBoard
        {
            get => _myInteractiveBoard;
            set
            {
                if (_myInteractiveBoard != value)
                {
                    _myInteractiveBoard = value;
                    OnPropertyChanged(() => MyInteractiveBoard);
                }
            }
        }

        /// <summary>
        /// Boards of other members, matched by UserId against the SubscriberId of incoming board
        /// info.
        /// </summary>
        public ObservableCollection<InteractiveBoardViewModel> OtherInteractiveBoards { get; set; }

        private bool _isExchangeShow;
        public bool IsExchangeShow
        {
            get => _isExchangeShow;
            set
            {
                if (_isExchangeShow != value)
                {
                    _isExchangeShow = value;
                    OnPropertyChanged(() => IsExchangeShow);
                }
            }
        }

        public string RefreshStatusStr
        {
            get
            {
                return _refreshStatus;
            }
            set
            {
                // The value is stored and notified even when unchanged. Only non-empty text
                // switches both video statuses to TerminalRefreshRetry; clearing it leaves the
                // statuses as they are.
                _refreshStatus = value;
                if (!string.IsNullOrEmpty(_refreshStatus))
                {
                    // 是否显示刷新中的状态
                    TerminalVideoStatus = LiveStatus.TerminalRefreshRetry;
                    CameraVideoStatus = LiveStatus.TerminalRefreshRetry;
                }
                OnPropertyChanged(() => RefreshStatusStr);
            }
        }
        #endregion

        #region IRTCChatMemberViewModel
        /// <summary>
        /// Set from the terminal id. Board and clear messages are acted on only when they carry
        /// this same id.
        /// </summary>
        public string ChatSubscriberId { get; }
        #endregion

        public UsDualChannelPlayerViewModel(IUsLivePlayer liveModel, IEnumerable<LocalTableMember> members = null, bool isExchangeShow = false) : base(liveModel)
        {
            ChatSubscriberId = liveModel.Terminal.Id;
            _members = members;
            // The backing field is written directly, so no change notification is raised during
            // construction. IsInTerminalLive takes the same value.
            _isExchangeShow = isExchangeShow;
            IsInTerminalLive = isExchangeShow;
            // The local board belongs to the current account. Its JsonDataChanged event is what
            // triggers sending board data to the members.
            MyInteractiveBoard = new InteractiveBoardViewModel(VCloudClientManager.Account.AccountId,
                string.Empty);
            MyInteractiveBoard.JsonDataChanged += MyInteractiveBoard_JsonDataChanged;
            OtherInteractiveBoards = new ObservableCollection<InteractiveBoardViewModel>();

            // The board handlers are attached here before IsLive is ever set. OnLiveChanged
            // removes and re-adds them, so going live does not attach them a second time.
            _rtcChatManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _rtcChatManager.RefreshStatusChanged += OnRefreshStatusChanged;
            _rtcChatManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
            _rtcChatManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;
            // Seeds OtherInteractiveBoards with any board data the manager already holds for each
            // member on this terminal. A member without stored data gets no board until its data
            // arrives.
            if (members != null)
            {
                foreach (var item in members)
                {
                    InteractiveBoardInfo info = _rtcChatManager.GetInteractiveBoardInfo(item.MemberId, ChatSubscriberId);
                    if (info != null)
                    {
                        OtherInteractiveBoards.Add(new InteractiveBoardViewModel(info.SubscriberId, info.JsonData));
                    }
                }
            }
        }

        private void OnClearInteractiveBoardArrived(object sender, string e)
        {
            // Both the local and the remote boards are emptied on the main dispatcher, and only
            // when the cleared id is this view's terminal.
            if (e == ChatSubscriberId)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    MyInteractiveBoard.UpdateLocalData(string.Empty);
                    OtherInteractiveBoards?.Clear();
                });
            }
        }

        private void OnInteractiveBoardInfoArrived(object sender, InteractiveBoardInfo e)
        {
            if (e.ChatSubscriberId == ChatSubscriberId)
            {
                // The lookup runs on the raising thread. An existing board gets the new JSON,
                // otherwise a new board is added; both changes are marshalled to the main
                // dispatcher.
                var interactiveBoard = OtherInteractiveBoards.FirstOrDefault(x => x.UserId == e.SubscriberId);
                if (interactiveBoard != null)
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        interactiveBoard.JsonData = e.JsonData;
                    });
                }
                else
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        OtherInteractiveBoards.Add(new InteractiveBoardViewModel(e.SubscriberId, e.JsonData));
                    });
                }
            }
        }

        private void MyInteractiveBoard_JsonDataChanged(object sender, string e)
        {
            // Nothing is sent when there are no members. The send runs on a thread-pool task that
            // is not awaited here.
            if (_members?.Any() == true)
            {
                Task.Run(() => _rtcChatManager.SendMyInteractiveBoardData(
                                        _members.Select(x => x.MemberId).ToList(),
                                        ChatSubscriberId,
                                        e));
            }
        }

        /// <summary>
        /// Manual retry: it clears the retry text, marks the stored info as None and hides the
        /// refresh control before requesting live again for the same room, terminal and message.
        /// Errors are logged, not rethrown.
        /// </summary>
        public async void RefreshTerminalLive()
        {
            try
            {
                var rtcManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
                // Without an earlier refresh notification there is nothing to replay, so the call
                // does nothing.
                if (_currentRefreshInfo != null)
                {
                    RefreshStatusStr = string.Empty;
                    _currentRefreshInfo.RefreshStatus = RefreshStatus.None;
                    IsTerminalRefreshVisible = false;
                    await Task.Run(() => rtcManager.RequestTerminalLive(_currentRefreshInfo.RoomId, _currentRefreshInfo.TerminalId, _currentRefreshInfo.MessageId, true, false));
                } 
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Error occurred while refresh terminal live manually with information: {ex}");
            }
        }


        private void OnRefreshStatusChanged(object sender, RefreshStatusInfo e)
        {
            OnRefreshStatusChanged(e);
        }

        private void OnCameraFrameDataReceived(object sender, VideoFrameData e)
        {
            CameraFrameDataReceived?.Invoke(sender, e);
        }

        private void OnCameraVideoStatusChanged(object sender, LiveStatusData e)
        {
            // Camera status is applied through the main dispatcher, the same way the base class
            // applies terminal status.
            PlatformManager.MainDispatcher.Invoke(() => CameraVideoStatus = e.Status);
        }

        protected override void DoDispose()
        {
            // The refresh handler, the local board handler and the board arrival handlers are
            // detached here; the board handlers are also detached in OnLiveChanging when leaving live.
            _rtcChatManager.RefreshStatusChanged -= OnRefreshStatusChanged;
            MyInteractiveBoard.JsonDataChanged -= MyInteractiveBoard_JsonDataChanged;
            _rtcChatManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
            _rtcChatManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
            base.DoDispose();
        }

        protected override void OnLiveChanging()
        {
            // The base detaches the terminal stream handlers first. IsLive still holds its old
            // value here, so this block runs only when leaving live.
            base.OnLiveChanging();
            if (IsLive)
            {
                LivePlayer.CameraFrameDataReceived -= OnCameraFrameDataReceived;
                LivePlayer.CameraVideoStatusChanged -= OnCameraVideoStatusChanged;
                MyInteractiveBoard.JsonDataChanged -= MyInteractiveBoard_JsonDataChanged;
                _rtcChatManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
                _rtcChatManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
            }
        }

        /// <summary>
        /// Example: ClearRefresh, or any attempt above 2, changes nothing. Success clears the text
        /// and hides the manual control. TerminalIsOffline, or Fail on attempt 2, clears the text
        /// and shows the control. Any other state on attempt 1 shows the translated
        /// RefreshTerminalAttempt text with 2.
        /// </summary>
        protected override void OnRefreshStatusChanged(RefreshStatusInfo refreshStatusInfo)
        {
            lock (_refreshStatusLock)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    // The info is stored before any branch, so even an update that changes nothing
                    // becomes the target of a later manual RefreshTerminalLive.
                    _currentRefreshInfo = refreshStatusInfo;
                    if (refreshStatusInfo.RefreshStatus == RefreshStatus.ClearRefresh || refreshStatusInfo.CurrentAttempt > 2)
                    {
                    }
                    else if (refreshStatusInfo.RefreshStatus == RefreshStatus.Success)
                    {
                        RefreshStatusStr = string.Empty;
                        IsTerminalRefreshVisible = false;
                        Logger.WriteLineInfo("Refresh UI is cleared");
                    }
                    else if (refreshStatusInfo.RefreshStatus == RefreshStatus.TerminalIsOffline ||
                        refreshStatusInfo.CurrentAttempt == 2 &&
                        refreshStatusInfo.RefreshStatus == RefreshStatus.Fail
                        )
                    {
                        RefreshStatusStr = string.Empty;
                        IsTerminalRefreshVisible = true;
                    }
                    else
                    {
                        // The attempt is shown one higher than CurrentAttempt; for example,
                        // attempt 0 is displayed as 1.
                        int attemptNumber = refreshStatusInfo.CurrentAttempt + 1;
                        RefreshStatusStr =
                            string.Format(
                                TranslateHelper.Translate("RefreshTerminalAttempt"), attemptNumber);
                        Logger.WriteLineInfo("Refresh times is updated " + refreshStatusInfo.RefreshStatus.ToString());
                    }
                });
            }
        }

        private bool _isTerminalRefreshVisible;
        public bool IsTerminalRefreshVisible
        {
            get
            {
                return _isTerminalRefreshVisible;
            }
            set
            {
                if (value != _isTerminalRefreshVisible)
                {
                    _isTerminalRefreshVisible = value;
                    OnPropertyChanged(() => IsTerminalRefreshVisible);
                }
            }
        }

        protected override void OnLiveChanged()
        {
            // The base attaches the terminal stream handlers, then the camera and board handlers are
            // attached here, only when becoming live.
            base.OnLiveChanged();
            if (IsLive)
            {
                LivePlayer.CameraFrameDataReceived += OnCameraFrameDataReceived;
                LivePlayer.CameraVideoStatusChanged += OnCameraVideoStatusChanged;
                // Removing before adding keeps each handler attached once, even though the
                // constructor already attached the board handlers.
                MyInteractiveBoard.JsonDataChanged -= MyInteractiveBoard_JsonDataChanged;
                MyInteractiveBoard.JsonDataChanged += MyInteractiveBoard_JsonDataChanged;
                _rtcChatManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
                _rtcChatManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
                _rtcChatManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
                _rtcChatManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;
            }
        }

        private IEnumerable<LocalTableMember> _members;
        public void ClearInteractiveBoard()
        {
            // Members are told to clear only when some board, local or remote, holds data. The
            // local boards below are emptied in every case, including when there are no members.
            if(_members != null)
            {
                if(!string.IsNullOrEmpty(MyInteractiveBoard.JsonData) || (OtherInteractiveBoards != null && OtherInteractiveBoards.Any())) {
                    // Runs on the thread pool without being awaited, like the send path.
                    Task.Run(() => _rtcChatManager.ClearInteractiveBoardData(_members.Select(x => x.MemberId).ToList(), ChatSubscriberId));
                }
            }
            MyInteractiveBoard.UpdateLocalData(string.Empty);
            OtherInteractiveBoards?.Clear();
        }
    }
}
