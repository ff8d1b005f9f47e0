/*
 * Backs a full-screen view of a consultation's ultrasound player. Constructing it sets the remote
 * diagnosis manager's TerminalScreenState to FullScreen, and Close sets it back to Normal. While
 * the view is open it listens to chat video changes and requests its own closing once the chat has
 * no videos left.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS.EventArg.UsLive;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels;
using Alsaren.IUS.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.RtcChat;
using Alsaren.vCloud.Common.Client.Shared.Plugins.CartSystem;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    public class ChatTableUltrasoundVideoViewModel : BasePageViewModel, IChatTableUltrasoundVideoModel
    {
        private IRtcChatLiveManager _rtcChatLiveManager;
        private IRemoteDiagnosisManager _remoteDiagnosisManager;
        public UsDualChannelPlayerViewModel CurrentViewModel { get; set; }
        public ChatTableUltrasoundVideoViewModel(UsDualChannelPlayerViewModel rtcChatRoomViewModel)
        {
            CurrentViewModel = rtcChatRoomViewModel;
            _rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _remoteDiagnosisManager.TerminalScreenState = TerminalScreenState.FullScreen;
            _rtcChatLiveManager.ChatVideoCollectionChanged += OnAppointmentChatTableWindowClosed;
        }

        public void Close()
        {
            _remoteDiagnosisManager.TerminalScreenState = TerminalScreenState.Normal;
            _rtcChatLiveManager.ChatVideoCollectionChanged -= OnAppointmentChatTableWindowClosed;
        }

        /// <summary>
        /// Every change to the chat video collection is checked, but only an empty collection
        /// closes the view.
        /// </summary>
        private void OnAppointmentChatTableWindowClosed(object sender, EventArgs e)
        {
            if (_rtcChatLiveManager.ChatVideos.Count == 0)
            {
                OnClosedRequest();
            }
        }

        /// <summary>
        /// Close runs before the base close request, so the screen state is restored and the
        /// handler detached first; removing the handler again on a second Close has no effect.
        /// </summary>
        protected override void OnClosedRequest()
        {
            Close();
            base.OnClosedRequest();
        }
    }
}
