/*
 * Drives a live ultrasound player that also carries a camera channel and shared interactive
 * drawing boards for chat members. The terminal id becomes ChatSubscriberId, the key that ties
 * board messages to this player. MyInteractiveBoard holds the signed-in account's drawing, and its
 * JSON changes are sent through the chat live manager to the member list. Boards from other
 * members arrive through manager events and are added to or updated in OtherInteractiveBoards on
 * the main dispatcher. OnLiveChanging and OnLiveChanged detach and reattach the camera and board
 * handlers as the live state flips.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class UsDualChannelPlayerViewModel : UsLivePlayerViewModelBase, IChatMemberViewModel
    {
        #region Event

        /// <summary>
        /// Relays camera frames from the live player to listeners of this view model, only while
        /// the camera handler is attached.
        /// </summary>
        public event EventHandler<VideoFrameData> CameraFrameDataReceived;

        #endregion

        #region Fields

        private string _smallPlayerHideTitle = "CameraLive";
        private readonly IChatLiveManager _rtcChatManager;
        private InteractiveBoardViewModel _myInteractiveBoard;
        /// <summary>
        /// Chat members, or null when none are given; when it is null or empty, local board edits
        /// are not sent.
        /// </summary>
        private IEnumerable<LocalTableMember> _members;
        private bool _isExchangeShow;
        #endregion

        #region Properties

        public bool IsFenPing { get; set; }

        /// <summary>
        /// Raises change notification only when a different value is set.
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

        /// <summary>
        /// 判断是否位于终端上面
        /// </summary>
        public bool IsInTerminalLive { get; set; }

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

        public event EventHandler<bool> CameraPositionChanged;
        #endregion

        #region IChatMemberViewModel

        public string ChatSubscriberId { get; }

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

        public ObservableCollection<InteractiveBoardViewModel> OtherInteractiveBoards { get; set; }

        #endregion

        public UsDualChannelPlayerViewModel(IUsLivePlayer liveModel, IEnumerable<LocalTableMember> members = null, bool isExchangeShow = false) : base(liveModel)
        {
            // Key for board messages; the handlers drop any message whose chat subscriber id
            // differs.
            ChatSubscriberId = liveModel.Terminal.Id;
            _members = members;
            _isExchangeShow = isExchangeShow;
            IsInTerminalLive = isExchangeShow;

            // The own board is keyed by the signed-in account id and starts with empty data.
            MyInteractiveBoard = new InteractiveBoardViewModel(VCloudClientManager.Account.AccountId, string.Empty);
            MyInteractiveBoard.JsonDataChanged += MyInteractiveBoard_JsonDataChanged;
            OtherInteractiveBoards = new ObservableCollection<InteractiveBoardViewModel>();

            _rtcChatManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _rtcChatManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
            _rtcChatManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;

            // Seeds the other boards from the info the chat manager already holds for each member
            // on this terminal; members without stored info are skipped.
            if (members != null)
            {
                foreach (var member in members)
                {
                    var interactive = _rtcChatManager.GetInteractiveBoardInfo(member.MemberId, ChatSubscriberId);

                    if (interactive != null)
                    {
                        OtherInteractiveBoards.Add(new InteractiveBoardViewModel(interactive.SubscriberId, interactive.JsonData));
                    }
                }
            }
        }

        public void Init(string listenerId)
        {
        }

        private void OnClearInteractiveBoardArrived(object sender, string e)
        {
            // A clear for this terminal empties the own board and removes all other boards, on the
            // main dispatcher because both are bound.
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
                // Boards are matched by sender: an existing board for that subscriber gets the new
                // JSON, otherwise a new board is appended for it.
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
                        OtherInteractiveBoards.Add(new InteractiveBoardViewModel(e.SubscriberId, e.JsonData));//发送者
                    });
                }
            }
        }

        private void MyInteractiveBoard_JsonDataChanged(object sender, string e)
        {
            // Sends only when members exist; every member id becomes a recipient, and the new
            // local JSON is the payload.
            if (_members != null && _members.Any())
            {
                SendInteractiveBoardData interactiveBoard = new SendInteractiveBoardData()
                {
                    UserIds = _members.Select(x => x.MemberId).ToList(),
                    ChatSubscriberId = ChatSubscriberId,
                    JsonData = e
                };

                _rtcChatManager.SendMyInteractiveBoardData(interactiveBoard);
            }
        }
        

        private void OnCameraFrameDataReceived(object sender, VideoFrameData e)
        {
            CameraFrameDataReceived?.Invoke(sender, e);
        }

        private void OnCameraVideoStatusChanged(object sender, LiveStatusData e)
        {
            // The status is applied on the main dispatcher because CameraVideoStatus is bound.
            PlatformManager.MainDispatcher.Invoke(() => { CameraVideoStatus = e.Status; });
        }
        protected override void DoDispose()
        {
            // Detaches from the chat manager so board events stop reaching a disposed player.
            MyInteractiveBoard.JsonDataChanged -= MyInteractiveBoard_JsonDataChanged;
            _rtcChatManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
            _rtcChatManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
            base.DoDispose();
        }

        protected override void OnLiveChanging()
        {
            base.OnLiveChanging();
            // While still live, the camera and board handlers are detached; OnLiveChanged attaches
            // them again only if the new state is live.
            if (IsLive)
            {
                LivePlayer.CameraFrameDataReceived -= OnCameraFrameDataReceived;
                LivePlayer.CameraVideoStatusChanged -= OnCameraVideoStatusChanged;

                MyInteractiveBoard.JsonDataChanged -= MyInteractiveBoard_JsonDataChanged;
                _rtcChatManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
                _rtcChatManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
            }
        }

        public LocalChatTable CurrentChatTable { get; set; }

        public bool IsAppointment { get; set; }

        protected override void OnLiveChanged()
        {
            base.OnLiveChanged();
            // Camera handlers are attached only while live, so frames reach
            // CameraFrameDataReceived just during a session; the board handlers detached on
            // leaving live are attached again.
            if (IsLive)
            {
                LivePlayer.CameraFrameDataReceived += OnCameraFrameDataReceived;
                LivePlayer.CameraVideoStatusChanged += OnCameraVideoStatusChanged;
                // Removing before adding keeps a single subscription. The constructor already
                // attached the board handlers, so adding without removing on the first switch to
                // live would handle each board message twice.
                MyInteractiveBoard.JsonDataChanged -= MyInteractiveBoard_JsonDataChanged;
                MyInteractiveBoard.JsonDataChanged += MyInteractiveBoard_JsonDataChanged;
                _rtcChatManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
                _rtcChatManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
                _rtcChatManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
                _rtcChatManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;
            }
        }

        public void ClearInteractiveBoard(bool isNotifyOthers = true)
        {
            // Others are notified only when asked, when a member list exists, and when there is
            // something to clear: own JSON that is non-empty, or at least one other board.
            if (isNotifyOthers && _members != null)
            {
                if (!string.IsNullOrEmpty(MyInteractiveBoard.JsonData) || (OtherInteractiveBoards != null && OtherInteractiveBoards.Any()))
                {
                    ClearInteractiveBoardData data = new ClearInteractiveBoardData()
                    {
                        UserIds = _members.Select(x => x.MemberId).ToList(),
                        ChatSubscriberId = ChatSubscriberId
                    };

                    _rtcChatManager.ClearInteractiveBoardData(data);
                }
            }

            // Local clearing happens whether or not anything was sent, and the chat manager's
            // stored boards are cleared as well.
            MyInteractiveBoard.UpdateLocalData(string.Empty);
            OtherInteractiveBoards?.Clear();

            _rtcChatManager.InteractiveBoards?.Clear();
        }

        public void UpdataMuteVideoStatus() 
        {
         
        }
    }
}
