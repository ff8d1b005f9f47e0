/*
 * Shows an exam-record share message sent by the current user. The constructor splits the parsed
 * content on ';' into four fields: record id, patient, organization and terminal. OnTouch blocks
 * while a live chat runs under a PC login, resends a failed send, and after a successful send or
 * receive opens a page built from those fields. Which page opens depends on the login source.
 * GetMessageParameter rebuilds the parameter from the same four fields for resend.
 */
using System;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
	public class MyExamRecordMessageViewModel: MyMessageBaseViewModel, IExamRecordMessageViewModel
	{
        private readonly string _content;

        public String ExamRecordId { get; }
        public String PatientName { get; }
        public String OrganizationName { get; }
        public String TerminalName { get; }
        public MyExamRecordMessageViewModel(LocalMessage message)
            : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId)
        {
            this._content = message.Content;
            string content;
            if (ExamRecordMessageParameter.TryParseContent(message.Content, out content))
            {
                // Exactly four parts are required. "r1;Ann;OrgA;T2" fills all four fields, but a
                // value containing ';' would give five parts and leave all four null.
                var contents = content.Split(';');
                if (contents.Length == 4)
                {
                    ExamRecordId = contents[0];
                    PatientName = contents[1];
                    OrganizationName = contents[2];
                    TerminalName = contents[3];
                }
            }
		}

		protected override void OnTouch(Object obj)
		{
			var uiManager = AppManager.Instance.GetManager<IUIManager>();
			var chatliveManager = AppManager.Instance.GetManager<IChatLiveManager>();
			// Only a PC login is blocked during a chat; other login sources go on to open the page
			// even mid-chat.
			if (chatliveManager.IsChatting && PlatformManager.LoginSource == LoginSource.PcSystem)
			{
				var chatInfo = chatliveManager.CurrentChatInfo;
				// A null CurrentChatInfo falls to the VideoChatingInProgress hint.
				uiManager.ShowHintMessage(chatInfo != null && chatInfo.ChatMode == Protocol.Messages.Client.LiveTalking.LiveTalkingMode.Speech ? "SpeechChatingInProgress" : "VideoChatingInProgress");
				return;
			}
			if (Status == MessageStatus.SendFail)
			{
				ResendMessage();
			}
			else if (Status == MessageStatus.SendSuccess || Status == MessageStatus.ReceiveSuccess)
			{
				var param = new ShareExamRecordMessageParameter(null, ExamRecordId, PatientName, OrganizationName, TerminalName);
				// A PC login gets a ShareExamRecordPageViewModel and other sources get an
				// ExamRecordInfoViewModel; both are shown under the IShareExamRecordPageViewModel
				// type.
				if (PlatformManager.LoginSource == LoginSource.PcSystem)
				{
					uiManager.ShowPageAsync<IShareExamRecordPageViewModel>(new ShareExamRecordPageViewModel(param), false, true);
				}
				else
				{
					uiManager.ShowPageAsync<IShareExamRecordPageViewModel>(new ExamRecordInfoViewModel(param));
				}
			}
		}

		protected override IMessageContentParameter GetMessageParameter(String messageId, String chatTableId)
		{
			return new ExamRecordMessageParameter(messageId, chatTableId, ExamRecordId, PatientName, OrganizationName, TerminalName);
		}
	}
}
