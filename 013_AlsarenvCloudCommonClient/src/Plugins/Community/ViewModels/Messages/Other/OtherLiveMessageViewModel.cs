/*
 * Shows a received message that invites the user to watch a terminal's live stream. The
 * constructor sets a translated "ClickToLive" description and parses the content into a terminal
 * id and, optionally, a display name. A touch opens the terminal through the meeting live manager
 * while a meeting is running, and through the chat live manager otherwise. Either path first shows
 * a hint when a terminal stream is already playing or visible.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Interfaces;
    using IUS.Common.Log;
    using Managers;
    using Managers.Interfaces;
    using Managers.Interfaces.Data;
    using Protocol.Infrastructures;
    using global::System;
    using global::System.Threading.Tasks;

    public class OtherLiveMessageViewModel : UserMessageBaseViewModel, ILiveMessageViewModel
    {
        public string TerminalId { get; }

        public string TerminalDisplayName { get; }
        private bool _isGroup;
        private ChatRoomViewModel _chatRoomViewModel;

        public OtherLiveMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar, bool isGroup, ChatRoomViewModel chatRoomViewModel) :
               base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            Description = IUS.Common.Utilities.TranslateHelper.Translate("ClickToLive");
            _isGroup = isGroup;
            _chatRoomViewModel = chatRoomViewModel;
            if (Managers.vCloudClient.LiveMessageParameter.TryParseContent(message.Content, out string text))
            {
                // For "T1:Room" this gives TerminalId "T1" and TerminalDisplayName "Room". Text
                // without ':' becomes the whole TerminalId. Text with two or more colons, such as
                // "a:b:c", keeps only "a" as the id and leaves the display name null.
                string[] ret = text.Split(':');
                if (ret.Length == 2)
                {
                    TerminalId = ret[0];
                    TerminalDisplayName = ret[1];
                }
                else
                {
                    TerminalId = ret[0];
                }
            }
        }

        protected override void OnTouch(object obj)
        {
            RequestTerminalLive();
        }

        /// <summary>
        /// Ask for Terminal streaming
        /// </summary>
        private async void RequestTerminalLive()
        {
            // The method is async void, so this catch is the only place its exceptions, including
            // those from inside Task.Run, are handled. They are logged and no hint is shown.
            try
            {
                var meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();

                if (meetingLiveManager.IsMeeting)
                {
                    var self = meetingLiveManager?.ConsultationInfo.TerminalInfo;
                    // During a meeting, a new terminal is not opened while the consultation's
                    // terminal is in the Played state.
                    if (self != null && self.State == LiveStates.Played)
                    {
                        AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("TerminalLivingOnChatTable");
                        return;
                    }

                    // OpenTerminal runs on a thread-pool thread and is awaited, so the thread that
                    // raised the touch is not held while it runs.
                    await Task.Run(() =>
                    {
                        TerminalInfo terminalInfo = new TerminalInfo()
                        {
                            Id = TerminalId,
                            Description = TerminalDisplayName
                        };

                        meetingLiveManager.OpenTerminal(terminalInfo, MessageId);
                    });
                }
                else
                {
                    var chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
                    // If the chat room, its terminal live view model or IsVisible is null,
                    // GetValueOrDefault yields false, so the terminal is opened.
                    if ((_chatRoomViewModel?.ChatTeminalLiveViewModel?.IsVisible).GetValueOrDefault())
                    {
                        AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("TerminalLivingOnChatTable");
                        return;
                    }

                    await Task.Run(() =>
                     {
                         TerminalInfo terminalInfo = new TerminalInfo()
                         {
                             Id = TerminalId,
                             Description = TerminalDisplayName
                         };

                         chatLiveManager.OpenTerminal(terminalInfo, MessageId);
                     });
                }

            }
            catch (Exception ex)
            {
                IUS.Common.Log.Logger.WriteLineError($"RequestRtcTerminalLive terminal {ex}");
            }

        }
    }
}
