/*
 * Adds interactive boards to a live cart player. There is one board for the local account and a
 * collection for other members' boards on the same terminal. The constructor fills that collection
 * from the RTC chat manager's stored board info and subscribes to its board and clear events. Both
 * events are filtered by this player's terminal id. Local board changes are sent to every member
 * on a background task, and DoDispose removes all three subscriptions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.CartSystem
{
    public class UsCartMemberPlayerViewModel : UsCartLivePlayerViewModel, IRTCChatMemberViewModel
    {
        private readonly IRtcChatLiveManager _rtcChatManager;
        /// <summary>
        /// Can be null. OnMyInteractiveBoardJsonDataChanged sends nothing when it is null or empty.
        /// </summary>
        private readonly IEnumerable<LocalTableMember> _members;

        public string ChatSubscriberId { get; }

        private InteractiveBoardViewModel _myInteractiveBoard;

        public InteractiveBoardViewModel MyInteractiveBoard
        {
            get => _myInteractiveBoard;
            set
            {
                if (_myInteractiveBoard != value)
                {
                    _myInteractiveBoard = value;
                    this.OnPropertyChanged(() => MyInteractiveBoard);
                }
            }
        }

        public UsCartMemberPlayerViewModel(IUsLivePlayer player, IEnumerable<LocalTableMember> members = null)
            : base(player)
        {
            // The terminal id acts as the chat key. Incoming board and clear events are ignored
            // unless they carry this same id.
            ChatSubscriberId = player.Terminal.Id;
            _members = members;
            // The local board is keyed by the current account's id and starts with empty JSON
            // data.
            MyInteractiveBoard = new InteractiveBoardViewModel(VCloudClientManager.Account.AccountId, string.Empty);
            MyInteractiveBoard.JsonDataChanged += OnMyInteractiveBoardJsonDataChanged;

            // Created before the event subscriptions, because OnInteractiveBoardInfoArrived reads
            // this collection without a null check.
            OtherInteractiveBoards = new ObservableCollection<InteractiveBoardViewModel>();

            _rtcChatManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _rtcChatManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
            _rtcChatManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;
            if (members != null)
            {
                foreach (var localTableMember in members)
                {
                    // Members with no stored board info for this terminal are skipped.
                    var info = _rtcChatManager.GetInteractiveBoardInfo(localTableMember.MemberId, ChatSubscriberId);
                    if (info != null)
                    {
                        OtherInteractiveBoards.Add(new InteractiveBoardViewModel(info.SubscriberId, info.JsonData));
                    }
                }
            }
        }

        /// <summary>
        /// Clears the local board's data and removes all other boards, on the main dispatcher.
        /// </summary>
        private void OnClearInteractiveBoardArrived(object sender, string e)
        {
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
            // The matching board is looked up by SubscriberId before dispatching. A known
            // subscriber gets its JsonData replaced, and an unknown one gets a new board added.
            if (e.ChatSubscriberId == ChatSubscriberId)
            {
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

        /// <summary>
        /// Every member's id is sent the new local JSON, keyed by this terminal. With no members
        /// nothing is sent.
        /// </summary>
        private void OnMyInteractiveBoardJsonDataChanged(object sender, string e)
        {
            if (_members != null && _members.Any())
            {
                Task.Factory.StartNew(() => _rtcChatManager.SendMyInteractiveBoardData(_members.Select(x=>x.MemberId).ToList(),
                    ChatSubscriberId, e));
            }
        }

        public ObservableCollection<InteractiveBoardViewModel> OtherInteractiveBoards { get; set; }

        /// <summary>
        /// The event handlers are removed before the base dispose. Without this, the long-lived
        /// manager would keep calling into this instance.
        /// </summary>
        protected override void DoDispose()
        {
            MyInteractiveBoard.JsonDataChanged -= OnMyInteractiveBoardJsonDataChanged;
            _rtcChatManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
            _rtcChatManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
            base.DoDispose();
        }

        public void ClearInteractiveBoard()
        {

        }
    }
}
