/*
 * Shows a live-stream message the user sent, whose content is "terminalId:displayName". A touch on
 * a failed message resends it. On the cart-system version, a message naming the vBox's own
 * terminal either requests terminal live, when there is an appointment, or plays. On a PC with no
 * live talk running and outside a group chat, the terminal live is requested through the RTC live
 * manager. Every other case raises PlayLive with the message id.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using static Alsaren.IUS.Common.Utilities.TranslateHelper;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    internal class MyLiveMessageViewModel : MyMessageBaseViewModel, ILiveMessageViewModel
    {
        public string TerminalId { get; }

        public string TerminalDisplayName { get; }

        public event EventHandler<string> PlayLive;

        private bool _isGroup;

        public MyLiveMessageViewModel(LocalMessage message,bool isGroup) : base(message.TableId, message.Id, message.UpdateTime, message.SenderId,
            message.Status, message.TransferId)
        {
            Description = Translate("ClickToLive");
            _isGroup = isGroup;
            if (LiveMessageParameter.TryParseContent(message.Content, out var terminal))
            {
                // Example: "T1:Room" gives TerminalId "T1" and TerminalDisplayName "Room". "T1" or
                // "a:b:c" keep only the first part as TerminalId and leave the display name null.
                var splitTerminals = terminal.Split(':');
                if (splitTerminals.Length == 2)
                {
                    TerminalId = splitTerminals[0];
                    TerminalDisplayName = splitTerminals[1];
                }
                else
                {
                    TerminalId = splitTerminals[0];
                }
            }
        }

        protected override void OnTouch(object obj)
        {
            if (Status == MessageStatus.SendFail)
            {
                ResendMessage();
                return;
            }

            var clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            // A cart message for a different terminal falls through to the PC check below.
            if (clientConfigurationManager.IsCartSystemVersion)
            {
                var vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                if (vBoxControlManager.TerminalId == TerminalId)
                {
                    if (vBoxControlManager.IsAppointment)
                    {
                        RequestTerminalLive();
                    }
                    else
                    {
                        OnPlayLive();
                    }

                    return;
                }
            }

            if (PlatformManager.OSType == OSType.PC)
            {
                var talkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
                // Group chats, and a talk already in progress, fall through to OnPlayLive.
                if (talkingManager.CurrentLiveTalking == null && !_isGroup)
                {
                    RequestTerminalLive();
                    return;
                }
            }

            OnPlayLive();

        }

        /// <summary>
        /// async void. The request runs on the thread pool, and an exception it throws surfaces at
        /// the await, where it is logged rather than passed to the caller.
        /// </summary>
        private async void RequestTerminalLive()
        {
            try
            {
                var rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
                await Task.Run(() =>
                {
                    rtcChatLiveManager.RequestTerminalLive(TableId, TerminalId, MessageId, false, false);
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RequestRtcTerminalLive terminal:{e}");
            }
        }

        private void OnPlayLive()
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // An empty or blank id, as left by failed parsing, shows a hint instead of raising
            // PlayLive.
            if (string.IsNullOrWhiteSpace(TerminalId))
            {
                uiManager.ShowHintMessage("LoadLiveFailed");
            }
            else
            {
                try
                {
                    // Exceptions thrown synchronously by subscribers are caught below and shown as
                    // a load failure.
                    PlayLive?.Invoke(this, MessageId);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"My Live Message Play Exception: {e}");
                    uiManager.ShowHintMessage("LoadLiveFailed");
                }
            }
        }

        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            // Concatenation turns a null display name into "", so "T1" is resent as "T1:"; that
            // parses back as two parts with an empty display name.
            return new LiveMessageParameter(messageId, chatTableId, TerminalId + ":" + TerminalDisplayName);
        }
    }
}
