/*
 * Shows one meeting terminal's ultrasound video full screen and closes itself when that terminal
 * stops being live. The constructor sets the shared remote diagnosis manager to full-screen state
 * and subscribes to the terminal's live changes. The live handler and CloseFenPingWindow both go
 * through OnClosedRequest, which runs Close before the base close. Close puts the screen state
 * back to Normal, invokes CloseFenPing and unsubscribes.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.ConsultationViewModel;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.ConsultationViewModel;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// 会诊超声视频视图模型
    /// </summary>
    public class ChatTableUltrasoundVideoViewModel : BasePageViewModel, IChatTableUltrasoundVideoModel
    {
        /// <summary>
        /// Fetched once from AppManager in the constructor; only its screen state is used, set on
        /// open and reset in Close.
        /// </summary>
        IRemoteDiagnosisManager _remoteDiagnosisManager;
        /// <summary>
        /// 关闭会话窗口事件
        /// </summary>
        public Action CloseFenPing;
        public ChatTableUltrasoundVideoViewModel(MeetingTerminalViewModel rtcChatRoomViewModel)
        {
            CurrentViewModel = rtcChatRoomViewModel;
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            // Stays full screen for as long as this view model is open.
            _remoteDiagnosisManager.TerminalScreenState = TerminalScreenState.FullScreen;
            CurrentViewModel.IsLiveChanged += OnTerminalLiveChanged;
        }

        public MeetingTerminalViewModel CurrentViewModel { get; set; }



        /// <summary>
        /// 退出会诊会话事件
        /// </summary>
        public void Close()
        {
            _remoteDiagnosisManager.TerminalScreenState = TerminalScreenState.Normal;
            CloseFenPing();
            // Unsubscribing means a later live change on this terminal no longer reaches this view
            // model.
            CurrentViewModel.IsLiveChanged -= OnTerminalLiveChanged;
        }

        /// <summary>
        /// 动态窗口口状态变化通知
        /// </summary>
        /// <param name="isLive"></param>
        void OnTerminalLiveChanged(object sender, bool isLive)
        {
            // Only a change to not live closes the view; a change to live is ignored.
            if (!isLive)
            {
                OnClosedRequest();
            }
        }

        /// <summary>
        /// 退出聊天会话
        /// </summary>
        public void CloseFenPingWindow()
        {
            OnClosedRequest();
        }

        /// <summary>
        /// Close runs first, so screen state and the CloseFenPing callback are handled before the
        /// base close request.
        /// </summary>
        protected override void OnClosedRequest()
        {
            Close();
            base.OnClosedRequest();
        }
    }
}
