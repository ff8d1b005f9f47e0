/*
 * Represents a message sent by the current user that offers a terminal live stream. The
 * constructor sets a translated ClickToLive description and parses the content as
 * "terminalId:displayName". Touch resends a failed send; otherwise it asks a manager to open the
 * terminal on a background task. The meeting manager is used when a meeting is active and the chat
 * live manager when it is not. The request is refused with a hint if a terminal live is already
 * showing, and any exception is logged and swallowed.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
	public class MyLiveMessageViewModel: MyMessageBaseViewModel, ILiveMessageViewModel
	{
        private bool _isGroup;
        private ChatRoomViewModel _chatRoomViewModel;

        public String TerminalId { get; }
        public String TerminalDisplayName { get; }
        
        public MyLiveMessageViewModel(LocalMessage message, bool isGroup, ChatRoomViewModel chatRoomViewModel)
            : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId)
        {
            Description = TranslateHelper.Translate("ClickToLive");
            _isGroup = isGroup;
            _chatRoomViewModel = chatRoomViewModel;

            string content;
            if (LiveMessageParameter.TryParseContent(message.Content, out content))
            {
                // For example, "T01:Room A" gives TerminalId T01 and the name "Room A", while
                // "T01" alone sets only the id. "a:b:c" has three parts, so only "a" is kept.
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

		protected override void OnTouch(Object obj)
		{
			if (Status == MessageStatus.SendFail)
			{
				ResendMessage();
				return;
			}
			// Reached only when the status is not SendFail; NoPermissionSpeaking also requests the
			// live stream instead of resending.
			RequestTerminalLive();
		}

		/// <summary>
		/// The method is async void, so callers cannot await it or observe its failures. The catch
		/// is the only place errors from the managers or from Task.Run surface, and they are only
		/// logged.
		/// </summary>
		private async void RequestTerminalLive()
		{
			try
			{
				var meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
				if (meetingLiveManager.IsMeeting)
				{
					var term = meetingLiveManager?.ConsultationInfo.TerminalInfo;
					// Only a terminal in the Living state blocks the request; a terminal in any
					// other state lets it proceed.
					if (term != null && term.State == LiveStates.Living)
					{
						AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("TerminalLivingOnChatTable");
                        return;
                    }

					// OpenTerminal runs on a thread-pool thread, so the touch handler returns
					// before the terminal opens. The message id is passed along with the terminal.
					await Task.Run(() => meetingLiveManager.OpenTerminal(new TerminalInfo() { Id = TerminalId, Description = TerminalDisplayName}, MessageId, false));
				}
				else
				{
					var chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
					// If no ChatRoomViewModel was passed, the visibility check is skipped and the
					// terminal is opened.
					var terminal = _chatRoomViewModel?.ChatTeminalLiveViewModel;
					if (terminal != null && terminal.IsVisible)
					{
						AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("TerminalLivingOnChatTable");
                        return;
                    }
						
					await Task.Run(() => chatLiveManager.OpenTerminal(new TerminalInfo() { Id = TerminalId, Description = TerminalDisplayName }, MessageId, false));
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"RequestRtcTerminalLive terminal:{ex}");
			}
		}

		protected override IMessageContentParameter GetMessageParameter(String messageId, String chatTableId)
		{
			// This reverses the constructor's split. With a null TerminalDisplayName the content
			// becomes "T01:", which parses back to two parts with an empty name.
			return new LiveMessageParameter(messageId, chatTableId, TerminalId + ":" + TerminalDisplayName);
		}
	}
}
