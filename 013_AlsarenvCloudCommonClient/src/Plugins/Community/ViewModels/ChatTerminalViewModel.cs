/*
 * Keeps the chat's terminal, its live video state and the interactive boards in step with the chat
 * manager. The terminal arrives from the current chat at start-up, from chat-accepted or join
 * notifications, or from a successful open-terminal request. Setting TerminalInfo toggles IsLive,
 * which moves the live video provider's handlers, and sets ChatSubscriberId, which rebuilds the
 * other members' boards from the manager. Video frames are re-raised as events, status changes are
 * put on the main dispatcher, and the refresh path reopens the terminal through the manager. Local
 * board edits are sent to every table member, and incoming board data or clear messages are
 * applied when their subscriber id matches.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using System;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChatTerminalViewModel : ViewModel, IChatMemberViewModel
    {
        #region Fields

        private bool _isLive;
        private string _positionOnCollection;
        private TerminalInfo _terminalInfo;
        private IChatLiveManager _chatLiveManager;
        private ChatLiveVideoProvider _liveVideoProvider;
        private IvCloudClientManager _vCloudClientManager;
        private IPlatformManager _platformManager;
        private IUIManager _uiManager;
        private InteractiveBoardViewModel _myInteractiveBoard;
        /// <summary>
        /// Default title for the small player while it is hidden.
        /// </summary>
        private string _smallPlayerHideTitle = "CameraLive";
        private bool _isTerminalRefreshVisible;
        private LiveStatus _terminalVideoStatus;
        private LiveStatus _cameraVideoStatus;
        private string _chatSubscriberId;
        #endregion

        #region Properties
        public event EventHandler<bool> IsLiveChanged;
        public bool isCamera = false;
        public bool IsBlockSelectedItemPreviewMouseDown { get; set; }
        public event EventHandler<VideoFrameData> TerminalFrameDataReceived;
        public event EventHandler<VideoFrameData> CameraFrameDataReceived;
        public event EventHandler<TerminalInfo> TerminalInfoChangedWhileLiving;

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

        public TerminalInfo TerminalInfo
        {
            get => _terminalInfo;
            // Replacing one terminal with another drives IsLive false then true, so provider
            // handlers are detached and attached again; assigning null only drives it false and
            // keeps the old ChatSubscriberId. No PropertyChanged is raised for this property
            // itself.
            set
            {             
                if (_terminalInfo != value)
                {               
                    if(_terminalInfo !=null)
                    {
                        IsLive = false;
                    }
                    _terminalInfo = value;                
                    if(_terminalInfo !=null)
                    {                     
                        IsLive = true;
                        // Boards are keyed by terminal id, so a new terminal rebuilds the board
                        // set.
                        ChatSubscriberId = TerminalInfo.Id;
                    }
                }
            }
        }

        public LiveStatus TerminalVideoStatus
        {
            get => _terminalVideoStatus;
            set
            {
                if (_terminalVideoStatus != value)
                {
                    _terminalVideoStatus = value;
                    OnPropertyChanged(() => TerminalVideoStatus);
                }
            }
        }

        public LiveStatus CameraVideoStatus
        {
            get => _cameraVideoStatus;
            set
            {
                if (_cameraVideoStatus != value)
                {
                    _cameraVideoStatus = value;
                    OnPropertyChanged(() => CameraVideoStatus);
                }
            }
        }

        public bool IsLive
        {
            get => _isLive;
            // Handlers are detached before the value changes and attached after it, so after any
            // change, whether to true or false, each provider handler is attached exactly once.
            set
            {             
                if (_isLive != value)
                {
                    OnLiveChanging();
 
                    _isLive = value;
                    OnPropertyChanged(() => IsLive);             

                    OnLiveChanged();

                    IsLiveChanged?.Invoke(this, _isLive);
                }
            }
        }

        public string PositionOnCollection
        {
            get => _positionOnCollection;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _positionOnCollection = value;
                OnPropertyChanged(() => PositionOnCollection);
            }
        }

        public event EventHandler<bool> SmallPlayerPositionChanged;

        public void OnSmallPlayerPositionChanged(bool positionChanged)
        {
            SmallPlayerPositionChanged?.Invoke(this, positionChanged);
        }

        public event EventHandler<bool> CameraPositionChanged;

        public void OnCameraPositionChanged(bool isPosition)
        {
            CameraPositionChanged?.Invoke(this, isPosition);
        }
        public string ChatSubscriberId
        {
            get => _chatSubscriberId;
            set
            {
                // A new subscriber id empties the local board and refills the others from the
                // manager, one board per table member that has data stored for this id;
                // MyInteractiveBoard and OtherInteractiveBoards must already exist.
                if (_chatSubscriberId != value)
                {
                    _chatSubscriberId = value;

                    MyInteractiveBoard.UpdateLocalData(string.Empty);
                    OtherInteractiveBoards.Clear();

                    var members = _chatLiveManager.CurrentChatInfo?.ChatTable?.TableMembers;
                    // With no current chat or table the other boards simply stay empty.
                    if (members != null)
                    {
                        foreach (var member in members)
                        {
                            var interactiveBoardInfo=
                                _chatLiveManager.GetInteractiveBoardInfo(member.MemberId, ChatSubscriberId);
                            if (interactiveBoardInfo != null)
                            {
                                OtherInteractiveBoards.Add(
                                    new InteractiveBoardViewModel(interactiveBoardInfo.SubscriberId, interactiveBoardInfo.JsonData));
                            }
                        }
                    }
                }
            }
        }
        public InteractiveBoardViewModel MyInteractiveBoard { get; set; }
        public ObservableCollection<InteractiveBoardViewModel> OtherInteractiveBoards { get; set; }
        public LocalChatTable CurrentChatTable { get; set; }
        #endregion
        #region Commands

        public ButtonCommand ClearMyInteractiveBoard { get; set; }

        #endregion
        #region Methods

        public ChatTerminalViewModel()
        {
            _chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            Initialize();
        }
      

        /// <summary>
        /// Order matters: both boards must exist before TerminalInfo is assigned at the end,
        /// because that assignment reaches ChatSubscriberId, which uses them.
        /// </summary>
        protected void Initialize()
        {
            // The provider is read once here; each later subscribe and unsubscribe uses this same
            // instance.
            _liveVideoProvider = _chatLiveManager.LiveVideoProvider;
            _chatLiveManager.RequestOpenTerminalSucceed += OnRequestOpenTerminalSucceed;
            _chatLiveManager.Recipient.ChatAccepted += OnConnected;
            _chatLiveManager.Initiator.JoinChatNotifyArrived += OnConnected;
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // The local board belongs to the signed-in account and starts empty.
            MyInteractiveBoard = new InteractiveBoardViewModel(_vCloudClientManager.Account.AccountId,string.Empty);
            MyInteractiveBoard.JsonDataChanged += MyInteractiveBoard_JsonDataChanged;
            OtherInteractiveBoards=new ObservableCollection<InteractiveBoardViewModel>();
            
            _chatLiveManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
            _chatLiveManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;
            TerminalInfo = _chatLiveManager.CurrentChatInfo?.TerminalInfo;
            ClearMyInteractiveBoard = new ButtonCommand(OnClearMyInteractiveBoard, string.Empty);
        }


        public void Init(string listenerId)
        {

        }
        private void OnClearMyInteractiveBoard(object obj)
        {
            // Clears only the local board, notifying other members when there is anything to
            // clear.
            ClearMyInteractive(true);
        }

        private void OnClearInteractiveBoardArrived(object sender, string e)
        {
            // Clear messages for another terminal's subscriber id are ignored; in appointment mode
            // the local board is kept and only the others are cleared.
            if (e == ChatSubscriberId)
            {
                if (IsAppointment)
                {
                    OtherInteractiveBoards?.Clear();
                }
                else
                {
                    MyInteractiveBoard.UpdateLocalData(string.Empty);
                    OtherInteractiveBoards?.Clear();
                }
            }
        }
        /// <summary>
        /// Every local edit is sent to all current table members; with no chat or an empty table
        /// nothing is sent.
        /// </summary>
        private void MyInteractiveBoard_JsonDataChanged(object sender, string e)
        {
            var members = _chatLiveManager.CurrentChatInfo?.ChatTable?.TableMembers;
            if (members != null && members.Any())
            {
                var sendInteractiveBoardData = new SendInteractiveBoardData
                {
                    UserIds = members.Select(x => x.MemberId).ToList(),
                    ChatSubscriberId=ChatSubscriberId,
                    JsonData=e
                };
                _chatLiveManager.SendMyInteractiveBoardData(sendInteractiveBoardData);
            }

        }
        private void OnInteractiveBoardInfoArrived(object sender, InteractiveBoardInfo e)
        {
            // Board data for a different terminal is ignored.
            if (e.ChatSubscriberId != ChatSubscriberId)
            {
                return;
            }
            // Board data is matched to a member by SubscriberId: an existing board is updated,
            // otherwise a new one is added. The lookup runs on the calling thread, and the change
            // itself runs on the main dispatcher.
            var interactiveBoard = OtherInteractiveBoards.FirstOrDefault(x => x.UserId == e.SubscriberId);
            if (interactiveBoard != null)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    interactiveBoard.JsonData = e.JsonData;
                });
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    OtherInteractiveBoards.Add(new InteractiveBoardViewModel(e.SubscriberId, e.JsonData));
                });
            }
        }
        private void OnConnected(object sender, CurrentChatInfo e)
        {
            // Takes the terminal of the accepted or joined chat, which may be null.
            TerminalInfo = e.TerminalInfo;
        }

        private void OnRequestOpenTerminalSucceed(object sender, OpenTerminalSuccessParameter e)
        {
            TerminalInfo = e.TerminalInfo;
        }

        private void OnTerminalFrameDataReceived(object sender, VideoFrameData e)
        {
            TerminalFrameDataReceived?.Invoke(sender, e);
        }

        /// <summary>
        /// Runs after each IsLive change and attaches the status, refresh and frame handlers to the
        /// provider.
        /// </summary>
        protected virtual void OnLiveChanged()
        {
            if(_liveVideoProvider != null)
            {
                _liveVideoProvider.TerminalLiveStatusChanged += OnTerminalLiveStatusChanged;
                _liveVideoProvider.CameraLiveStatusChanged += OnCameraLiveStatusChanged;
                _liveVideoProvider.TerminalRefreshCaseHappened += OnTerminalRefreshCaseHappened;
                _liveVideoProvider.TerminalImageFrameArrived += OnTerminalFrameDataReceived;
                _liveVideoProvider.TerminalCameraFrameArrived += OnCameraFrameDataReceived;
            }
        }


        private void OnCameraLiveStatusChanged(object sender, LiveStatusData e)
        {
            // Status changes can arrive off the UI thread, so the bound property is set on the
            // main dispatcher.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                CameraVideoStatus = e.Status;
            });
        }

        private void OnTerminalLiveStatusChanged(object sender, LiveStatusData e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                TerminalVideoStatus = e.Status;
            });
        }

        /// <summary>
        /// An image timeout during a live triggers an automatic reopen; if that returns a terminal,
        /// listeners are told and the refresh state set inside the reopen is kept. If the reopen
        /// throws and returns null, the code falls through and shows the refresh button.
        /// </summary>
        private void OnTerminalRefreshCaseHappened(object sender, RefreshStatus e)
        {
            var uiMgr = AppManager.Instance.GetManager<IUIManager>();
  
            if (e == RefreshStatus.ImageTimeoutDuringLiving)
            {
                var terminalFeatures = RefreshTerminalLive(false);

                if (terminalFeatures != null)
                {
                    TerminalInfoChangedWhileLiving?.Invoke(this, terminalFeatures);
                    return;
                }
            }

            if (e == RefreshStatus.TerminalIsOffline)
            {
                // The hint shows the enum name as its text.
                uiMgr.ShowHintMessage(e.ToString());
            }

            // Only Success and StartLiving hide the refresh button; every other status shows it.
            if (e == RefreshStatus.Success || e == RefreshStatus.StartLiving)
            {
                IsTerminalRefreshVisible = false;
            }
            else
            {
                IsTerminalRefreshVisible = true;
            }
        }

        public void ClearTerminalInfo()
        {
            // Nulls the terminal, which sets IsLive false through the setter; ChatSubscriberId and
            // the boards are kept.
            TerminalInfo = null;
            IsTerminalRefreshVisible = false;
        }

        /// <summary>
        /// The four fields are copied first because ClearTerminalInfo nulls _terminalInfo. If the
        /// reopen does not return OK, the refresh button is shown and the copy is returned. If it
        /// does, the chat's terminal is returned when chatting, otherwise the provider's current
        /// living terminal. A missing terminal or any other exception is logged, and null is
        /// returned.
        /// </summary>
        public TerminalInfo RefreshTerminalLive(bool isManuallyRetry = false)
        {
            try
            {
                var node = new TerminalInfo
                {
                    Id = _terminalInfo.Id,
                    Description = _terminalInfo.Description,
                    TerminalLiveEnabled = _terminalInfo.TerminalLiveEnabled,
                    CameraLiveEnabled = _terminalInfo.CameraLiveEnabled
                };

                _platformManager.MainDispatcher.Invoke(ClearTerminalInfo);

                var resultStatus = _chatLiveManager.RetryOpenTerminal(node, false);             

                if (resultStatus != LiveStates.OK)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // A None result is only logged; any other failure is shown to the user by
                        // its enum name.
                        if (resultStatus != LiveStates.None)
                        {
                            _uiManager.ShowHintMessage(resultStatus.ToString());
                        }
                        else
                        {
                            Logger.WriteLineError($"RetryOpenTerminal-resultStatus:{resultStatus.ToString()}");
                        }
                        IsTerminalRefreshVisible = true;
                    });

                    // Written to the field, not the setter, so the failed terminal is kept for the
                    // next retry while IsLive stays false and the boards are untouched.
                    _terminalInfo =node;

                    return node;
                }

                return _chatLiveManager.IsChatting ? _chatLiveManager.CurrentChatInfo.TerminalInfo : _chatLiveManager.LiveVideoProvider.GetCurrentLivingTerminalInfo();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Exception happened while retry {e}");

                return null;
            }
        }

        public bool IsTerminalRefreshVisible
        {
            get => _isTerminalRefreshVisible;
            set
            {
                if (_isTerminalRefreshVisible != value)
                {
                    _isTerminalRefreshVisible = value;
                    OnPropertyChanged(() => IsTerminalRefreshVisible);
                }
            }
        }

        /// <summary>
        /// When true, a clear message from others keeps the local board.
        /// </summary>
        public bool IsAppointment { get; set; }

        public bool IsFenPing { get; set; }

        protected virtual void OnLiveChanging()
        {
            // Detaches the same five handlers that OnLiveChanged attaches; it is also called from
            // DoDispose.
            if (_liveVideoProvider != null)
            {
                _liveVideoProvider.TerminalImageFrameArrived -= OnTerminalFrameDataReceived;
                _liveVideoProvider.TerminalCameraFrameArrived -= OnCameraFrameDataReceived;
                _liveVideoProvider.TerminalLiveStatusChanged -= OnTerminalLiveStatusChanged;
                _liveVideoProvider.CameraLiveStatusChanged -= OnCameraLiveStatusChanged;
                _liveVideoProvider.TerminalRefreshCaseHappened -= OnTerminalRefreshCaseHappened;
            }
        }

        private void OnCameraFrameDataReceived(object sender, VideoFrameData e)
        {
            CameraFrameDataReceived?.Invoke(sender, e);
        }

        protected override void DoDispose()
        {
            // Detaches every chat manager handler added in Initialize, plus the provider handlers,
            // before the base dispose.
            _chatLiveManager.RequestOpenTerminalSucceed -= OnRequestOpenTerminalSucceed;
            _chatLiveManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
            _chatLiveManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
            _chatLiveManager.Recipient.ChatAccepted -= OnConnected;
            _chatLiveManager.Initiator.JoinChatNotifyArrived -= OnConnected;
            OnLiveChanging();
            base.DoDispose();
        }

        /// <summary>
        /// Other members are notified only when a chat table exists and some board holds data. The
        /// local board, the other members' boards and the manager's board cache are cleared in
        /// every case.
        /// </summary>
        public void ClearInteractiveBoard(bool isNotifyOthers = true)
        {
            if (isNotifyOthers)
            {
                var members = _chatLiveManager.CurrentChatInfo?.ChatTable?.TableMembers;
                if (members != null)
                {
                    if (!string.IsNullOrEmpty(MyInteractiveBoard.JsonData) ||
                        OtherInteractiveBoards!=null && OtherInteractiveBoards.Any())
                    {
                        var sendInteractiveBoardData = new ClearInteractiveBoardData
                        {
                            UserIds = members.Select(x => x.MemberId).ToList(),
                            ChatSubscriberId = ChatSubscriberId
                        };
                        _chatLiveManager.ClearInteractiveBoardData(sendInteractiveBoardData);
                    }
                }
            }
            MyInteractiveBoard.UpdateLocalData(string.Empty);
            OtherInteractiveBoards?.Clear();
            _chatLiveManager.InteractiveBoards?.Clear();
        }

        /// <summary>
        /// Same notification rule as ClearInteractiveBoard, but the other members' boards are kept
        /// and only the local board and the manager's cache are cleared.
        /// </summary>
        public void ClearMyInteractive(bool isNotifyOthers = true)
        {
            if (isNotifyOthers)
            {
                var members = _chatLiveManager.CurrentChatInfo?.ChatTable?.TableMembers;
                if (members != null)
                {
                    if (!string.IsNullOrEmpty(MyInteractiveBoard.JsonData) ||
                        OtherInteractiveBoards != null && OtherInteractiveBoards.Any())
                    {
                        var sendInteractiveBoardData = new ClearInteractiveBoardData
                        {
                            UserIds = members.Select(x => x.MemberId).ToList(),
                            ChatSubscriberId = ChatSubscriberId
                        };
                        _chatLiveManager.ClearInteractiveBoardData(sendInteractiveBoardData);
                    }
                }
            }
            MyInteractiveBoard.UpdateLocalData(string.Empty);
            _chatLiveManager.InteractiveBoards?.Clear();
        }

        protected override void OnIsVisible()
        {
            base.OnIsVisible();
            // On hide, PropertyChanged is raised again for IsLive so anything bound to it is
            // re-evaluated.
            if(!IsVisible)
            {
                OnPropertyChanged(()=>IsLive);
            }
        }

        public void UpdataMuteVideoStatus()
        {
        }
        #endregion
    }
}
