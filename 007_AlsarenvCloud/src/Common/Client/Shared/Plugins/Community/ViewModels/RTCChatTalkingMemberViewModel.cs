/*
 * Presents one chat video stream together with the shared interactive boards drawn over it. The
 * constructor subscribes to the video's frame and status events and to the chat manager's board
 * events, and it loads the boards the manager already holds for each member. DoDispose removes
 * those subscriptions and stops the video. Edits to the own board are sent to the members on a
 * background task. Remote board data arriving for this stream is merged into
 * OtherInteractiveBoards, and clear requests empty both the own board and the others. Event
 * handlers change bound state through the main dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Push.Configuration;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    public class RTCChatTalkingMemberViewModel : ViewModel, IRTCChatMemberViewModel
    {
        readonly IPlatformManager _platformManager;
        LiveStatus _liveStatus;
        readonly ChatVideo _chatVideo;
        bool _isBusy;
        bool _isSpeech;
        byte[] _defaultImageSource;
        readonly IRtcChatLiveManager _rtcChatManager;
        readonly IvCloudClientManager _vCloudClientManager;
        InteractiveBoardViewModel _myInteractiveBoard;
        /// <summary>
        /// Chat members; used to look up existing boards at construction and as recipients of board
        /// data and clear requests.
        /// </summary>
        IEnumerable<LocalTableMember> _members;

        public ChatVideo ChatVideo => _chatVideo;

        public LiveStatus LiveStatus
        {
            get => _liveStatus;
            set
            {
                if (_liveStatus != value)
                {
                    _liveStatus = value;
                    OnPropertyChanged(() => LiveStatus);
                }
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public byte[] DefaultImageSource
        {
            get => _defaultImageSource;
            set
            {
                if (_defaultImageSource != value)
                {
                    _defaultImageSource = value;
                    OnPropertyChanged(() => DefaultImageSource);
                }
            }
        }

        public bool IsSpeech
        {
            get => _isSpeech;
            set
            {
                if (_isSpeech != value)
                {
                    _isSpeech = value;
                    OnPropertyChanged(() => IsSpeech);
                }
            }
        }

        /// <summary>
        /// Identifies this stream; incoming board and clear events are filtered by it and outgoing
        /// requests carry it.
        /// </summary>
        public string ChatSubscriberId { get;}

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

        /// <summary>
        /// Raised with this view model as sender for each frame the video delivers, on the thread
        /// that delivered it.
        /// </summary>
        public event EventHandler<VideoFrameData> PreviewImageReceived;

        public RTCChatTalkingMemberViewModel(ChatVideo chatVideo, IEnumerable<LocalTableMember> members)
        {
            ChatSubscriberId = chatVideo.ChatSubscriberId;
            Description = chatVideo.Description;
            _chatVideo = chatVideo;
            IsSpeech = chatVideo.OnlyAudio;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _chatVideo.VideoFrameReceived += OnVideoFrameReceived;
            _chatVideo.StatusChanged += OnStatusChanged;
            _members = members;
            _rtcChatManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // The own board is keyed by the signed-in account id and starts with empty data.
            MyInteractiveBoard = new InteractiveBoardViewModel(_vCloudClientManager.Account.AccountId ,string.Empty);
            MyInteractiveBoard.JsonDataChanged += MyInteractiveBoard_JsonDataChanged;
            OtherInteractiveBoards = new ObservableCollection<InteractiveBoardViewModel>();

            _rtcChatManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
            _rtcChatManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;

            // Members for whom the manager returns no board get no entry.
            foreach (LocalTableMember member in members)
            {
                InteractiveBoardInfo board = _rtcChatManager.GetInteractiveBoardInfo(member.MemberId, ChatSubscriberId);
                if (board != null)
                {
                    OtherInteractiveBoards.Add(new InteractiveBoardViewModel(board.SubscriberId,board.JsonData));
                }
            }
        }

        /// <summary>
        /// The event argument is a chat subscriber id; only a clear for this stream empties the
        /// boards.
        /// </summary>
        void OnClearInteractiveBoardArrived(object sender, string e)
        {
            if (e == ChatSubscriberId)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    MyInteractiveBoard.UpdateLocalData(string.Empty);
                    OtherInteractiveBoards?.Clear();
                });
            }
        }

        void OnInteractiveBoardInfoArrived(object sender, InteractiveBoardInfo e)
        {
            if (e.ChatSubscriberId == ChatSubscriberId)
            {
                // The lookup matches a board's UserId against the sender's SubscriberId: a known
                // sender's board gets the new data, and an unknown sender gets a new board. The
                // writes run on the main dispatcher.
                var localBoard = OtherInteractiveBoards.FirstOrDefault(x => x.UserId == e.SubscriberId);
                if (localBoard != null)
                {
                    _platformManager.MainDispatcher.Invoke(() => { localBoard.JsonData = e.JsonData; });
                }
                else
                {
                    _platformManager.MainDispatcher.Invoke(() => { OtherInteractiveBoards.Add(new InteractiveBoardViewModel(e.SubscriberId, e.JsonData)); });
                }
            }
        }

        /// <summary>
        /// Runs whenever the own board's data changes. With no members, or a null member list,
        /// nothing is sent. Otherwise the send runs on a background task so the thread raising the
        /// change is not blocked.
        /// </summary>
        void MyInteractiveBoard_JsonDataChanged(object sender, string e)
        {
            if (_members != null && _members.Any())
            {
                Task.Run(() =>
                    _rtcChatManager.SendMyInteractiveBoardData(_members.Select(x=>x.MemberId).ToList(), ChatSubscriberId, e));
            }
        }

        void OnStatusChanged(object sender, LiveStatusData e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // DownloadSpeed reports are left out of LiveStatus so that they do not overwrite
                // the connection state.
                if (e.Status != LiveStatus.DownloadSpeed)
                {
                    LiveStatus = e.Status;
                }
            });
            // Connecting, ConnectionFail, NoMediaDataReceived and the two buffering-start statuses
            // set IsBusy, while StopBuffering and Connected clear it. A Connecting then Connected
            // sequence therefore shows busy and then idle. Any other status leaves IsBusy as it
            // was.
            switch (e.Status)
            {
                case LiveStatus.Connecting:
                case LiveStatus.ConnectionFail:
                case LiveStatus.NoMediaDataReceived:
                case LiveStatus.StartBuffering:
                case LiveStatus.Buffering:
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = true;
                    });
                    break;
                case LiveStatus.StopBuffering:
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = false;
                    });
                    break;
                case LiveStatus.Connected:
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = false;
                    });
                    break;
            }
        }

        void OnVideoFrameReceived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Handlers are removed before Stop, so status changes raised while stopping no longer
        /// reach this instance.
        /// </summary>
        protected override void DoDispose()
        {
            if (_chatVideo != null)
            {
                _chatVideo.StatusChanged -= OnStatusChanged;
                _chatVideo.VideoFrameReceived -= OnVideoFrameReceived;
                MyInteractiveBoard.JsonDataChanged -= MyInteractiveBoard_JsonDataChanged;
                _rtcChatManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
                _rtcChatManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
                _chatVideo.Stop();
            }
            base.DoDispose();
        }

        /// <summary>
        /// Sends a clear to the members only when there is something to clear: the own board has
        /// data, or there are other boards. With empty data and no other boards, nothing is sent.
        /// The local boards are emptied in every case, including when the member list is null.
        /// </summary>
        public void ClearInteractiveBoard()
        {
            if (_members != null)
            {
                if (!string.IsNullOrEmpty(MyInteractiveBoard.JsonData) || (OtherInteractiveBoards != null && OtherInteractiveBoards.Any()))
                {
                    Task.Run(()=>_rtcChatManager.ClearInteractiveBoardData(_members.Select(x=>x.MemberId).ToList(), ChatSubscriberId));
                }
            }
            MyInteractiveBoard.UpdateLocalData(string.Empty);
            OtherInteractiveBoards?.Clear();
        }
    }
}
