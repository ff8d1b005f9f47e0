/*
 * Shows a live video or speech message from another user. On touch it either requests a live
 * session from a terminal or raises PlayLive. The constructor parses the content into a terminal
 * id and an optional display name. OnTouch has three cases. On a cart-system client whose own
 * terminal matches, it requests a live session only when an appointment is set, and otherwise
 * plays. A PC with no current call in a one-to-one chat requests a live session, and every other
 * case plays. RequestTerminalLive runs the request on the thread pool, and OnPlayLive checks the
 * terminal id before raising PlayLive.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other
{
    /// <summary>
    /// 他人视频或语音消息。
    /// </summary>
    class OtherLiveMessageViewModel : UserMessageBaseViewModel, ILiveMessageViewModel
    {
        /// <summary>
        /// Live的终端Id。
        /// </summary>
        public string TerminalId { get; }

        /// <summary>
        /// Live的终端名称，可为空。
        /// </summary>
        public string TerminalDisplayName { get; }

        /// <summary>
        /// When true, the PC request path in OnTouch is skipped and the message plays instead.
        /// </summary>
        bool _isGroup;

        /// <summary>
        /// 初始化<see cref="OtherLiveMessageViewModel"></see>。
        /// </summary>
        /// <param name="message">本地存储的聊天消息。</param>
        /// <param name="userId">用户Id。</param>
        /// <param name="userName">用户姓名。</param>
        /// <param name="userAvatar">用户头像。</param>
        /// <param name="isGroup">是否是组聊天（群聊）。</param>
        public OtherLiveMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar, bool isGroup)
            : base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            Description = TranslateHelper.Translate("ClickToLive");
            _isGroup = isGroup;
            if (LiveMessageParameter.TryParseContent(message.Content, out string content))
            {
                // Content "T:Name" gives TerminalId T and display name Name. Content with no colon
                // becomes the TerminalId whole. With two or more colons only the first part is
                // kept, and the display name stays null.
                var contents = content.Split(':');
                if (contents.Length == 2)
                {
                    TerminalId = contents[0];
                    TerminalDisplayName = contents[1];
                }
                else
                {
                    TerminalId = contents[0];
                }
            }
        }

        protected override void OnTouch(object obj)
        {
            var configurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            if (configurationManager.IsCartSystemVersion)
            {
                // 小车的用户点击查看直播的聊天记录时，直接查看
                var vboxManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                // Only the terminal this client controls takes the cart path; any other terminal
                // falls through to the platform check.
                if (vboxManager.TerminalId == this.TerminalId)
                {
                    if (vboxManager.IsAppointment)
                    {
                        this.RequestTerminalLive();
                        return;
                    }

                    this.OnPlayLive();
                    return;
                }
            }
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // PC上没有通话且该视频来自单聊，请求Live
            if (platformManager.OSType == OSType.PC)
            {
                var liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
                if (liveTalkingManager.CurrentLiveTalking == null && !this._isGroup)
                {
                    this.RequestTerminalLive();
                    return;
                }
            }
            this.OnPlayLive();
        }

        /// <summary>
        /// Callers cannot await an async void method, so failures of the thread-pool request are
        /// caught and logged here.
        /// </summary>
        private async void RequestTerminalLive()
        {
            try
            {
                var rtcLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
                await Task.Run(() =>
                {
                    rtcLiveManager.RequestTerminalLive(TableId, TerminalId, MessageId, false, false);
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RequestRtcTerminalLive terminal {e}");
            }
        }

        private void OnPlayLive()
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // A blank terminal id shows the load-failed hint instead of raising PlayLive.
            if (string.IsNullOrWhiteSpace(TerminalId))
            {
                uiManager.ShowHintMessage("LoadLiveFailed");
                return;
            }
            try
            {
                // Handlers receive the message id, not the terminal id. An exception thrown by a
                // handler is logged and shown as the same load-failed hint.
                PlayLive?.Invoke(this, MessageId);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Other Live Message Play Exception: {e}");
                uiManager.ShowHintMessage("LoadLiveFailed");
            }
        }

        public event EventHandler<string> PlayLive;
    }
}
