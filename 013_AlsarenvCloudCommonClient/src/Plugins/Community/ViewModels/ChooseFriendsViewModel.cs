/*
 * Lets the user pick a contact to bring into a live talk and then opens the meeting initiator page
 * for that contact. The constructor collects the ids of people already in the talk, from the
 * current consultation and the local chat table, and passes them to ContactsTabViewModel so they
 * cannot be invited twice. When the initiator command runs, StartCall may first receive the
 * selected address. The initiator page is awaited, and then this view model closes itself on the
 * main dispatcher. Closing invokes StartCall with null and disposes the contacts tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChooseFriendsViewModel : ModalPageViewModel, IChooseFriendsViewModel
    {
        /// <summary>
        /// Callback set by the owner. In invite mode it gets the selected address, and every close
        /// sends it null.
        /// </summary>
        public Action<UserAddressViewModel> StartCall;

        private LocalChatTable _localChatTable;
        private IUIManager _uiManager;
        private IMeetingLiveManager _meetingLiveManager;
        private LiveTalkingMode _liveTaikingMode;
        private FeatureSource _featureSource;
        private TerminalInfo _terminalInfo;
        private bool _isInvite;
        private MeetingRoleType MeetingRoleType;

        /// <summary>
        /// Guards OnTripartiteInitiator against repeated clicks. Nothing here clears it, so the
        /// command acts at most once per instance.
        /// </summary>
        private bool _isInitiating;

        private string _consultationId;

        public ButtonCommand TripartiteInitiator { get; set; }

        public ContactsTabViewModel ContactsTabViewModel { get; set; }

        public ChooseFriendsViewModel(LocalChatTable localChatTable,
            LiveTalkingMode video,
            FeatureSource remoteDiagnosis,
            TerminalInfo terminalInfo, string consultationId, bool isInvite = false, MeetingRoleType meetingRoleType = MeetingRoleType.Expert)
        {
            Logger.WriteLineInfo("ChooseFriendsViewModel Enter");

            MeetingRoleType = meetingRoleType; 
            _consultationId = consultationId;

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();

            ContactsTabViewModel = new ContactsTabViewModel(true);

            // Starts from the consultation's member ids. It is null when ConsultationInfo or its
            // member list is null.
            var memberIdList = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos?.Select(f => f.Id).ToList();
            ///邀请者 本地参与者加进去 避免重复邀请成员
            foreach (LocalTableMember tableMember in localChatTable.TableMembers)
            {
                // The list is created lazily, so if there is no consultation list and the table
                // has no members, null reaches LocalCanInviteMember.
                if (memberIdList == null)
                {
                    memberIdList = new List<string>();
                }
                // Skips ids already present, so a member found in both sources is listed once.
                if (!memberIdList.Contains(tableMember.MemberId))
                {
                    memberIdList.Add(tableMember.MemberId);
                }
            }
            ContactsTabViewModel.LocalCanInviteMember(memberIdList);


            _localChatTable = localChatTable;
            _liveTaikingMode = video;
            _featureSource = remoteDiagnosis;
            _terminalInfo = terminalInfo;
            TripartiteInitiator = new ButtonCommand(OnTripartiteInitiator);
            _isInvite = isInvite;

            Logger.WriteLineInfo("ChooseFriendsViewModel Open");
        }

        private async void OnTripartiteInitiator(object obj)
        {
            if (_isInitiating)
            {
                Logger.WriteLineInfo("ChooseFriendsViewModel do not OnTripartiteInitiator, since already called");
                return;
            }
            Logger.WriteLineInfo("ChooseFriendsViewModel OnTripartiteInitiator");
            _isInitiating = true;
            // In invite mode the owner hears of the chosen address before the initiator page
            // opens, and again with null when this page closes.
            if (_isInvite)
            {
                StartCall?.Invoke(ContactsTabViewModel.SelectedAddress);
            }

            // Receives everything captured in the constructor, plus the address selected at the
            // moment of the click.
            var viewModel = new MeetingInitiatorPageViewModel(_localChatTable, _liveTaikingMode, _featureSource, ContactsTabViewModel.SelectedAddress, _consultationId, _terminalInfo, _isInvite, MeetingRoleType);
            await _uiManager.ShowPageAsync<IMeetingInitiatorPageViewModel>(viewModel);
            // Closing waits until ShowPageAsync completes and is marshalled to the main
            // dispatcher.
            AppManager.Instance.GetManager<IPlatformManager>().MainDispatcher.Invoke(() =>
            {
                OnClosedRequest();
            });
        }

        protected override void OnClosedRequest()
        {
            Logger.WriteLineInfo("ChooseFriendsViewModel OnClosedRequest");
            // Sent on every close, including after a successful initiation. A listener must treat
            // null as "closed", not as a choice.
            StartCall?.Invoke(null);
            base.OnClosedRequest();
            DoDispose();
        }

        protected override void DoDispose()
        {
            base.OnClosedRequest();
            Logger.WriteLineInfo("ChooseFriendsViewModel DoDispose");
            ContactsTabViewModel.Dispose();
            base.DoDispose();
        }
    }
}
