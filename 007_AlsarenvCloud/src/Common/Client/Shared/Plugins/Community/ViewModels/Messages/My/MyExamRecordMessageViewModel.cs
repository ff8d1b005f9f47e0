/*
 * Shows an exam-record message the user sent, built from four semicolon-separated fields in the
 * message content. A touch first checks for a live talk in progress on a mobile device and only
 * shows a hint in that case. Otherwise a failed send is resent, and a sent or received message
 * opens the exam record page for the platform. A resend rebuilds the content from the four parsed
 * fields.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    internal class MyExamRecordMessageViewModel : MyMessageBaseViewModel, IExamRecordMessageViewModel
    {
        private readonly string _content;

        public string ExamRecordId { get; }

        public string PatientName { get; }

        public string OrganizationName { get; }

        public string TerminalName { get; }

        public MyExamRecordMessageViewModel(LocalMessage message) : base(message.TableId, message.Id, message.UpdateTime, message.SenderId,
            message.Status, message.TransferId)
        {
            _content = message.Content;
            // examRecordId;patientName;organizationName;terminalName
            if (ExamRecordMessageParameter.TryParseContent(message.Content, out var content))
            {
                // Example: "id1;nameA;orgB;termC" splits into four parts and fills the four
                // properties in order. Any other count, such as five parts when a field itself
                // holds ';', leaves all four null.
                var splitContents = content.Split(';');
                if (splitContents.Length == 4)
                {
                    ExamRecordId = splitContents[0];
                    PatientName = splitContents[1];
                    OrganizationName = splitContents[2];
                    TerminalName = splitContents[3];
                }
            }
        }

        protected override void OnTouch(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            // This check comes first, so on a mobile device even a failed message is not resent
            // while a talk is running. The hint key depends on whether the talk is speech or not.
            if (liveTalkingManager.CurrentLiveTalking != null && PlatformManager.LoginSource == LoginSource.MobileDevice)
            {
                var hint = liveTalkingManager.CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech ? "SpeechChatingInProgress" : "VideoChatingInProgress";
                uiManager.ShowHintMessage(hint);
            }
            else if (Status == MessageStatus.SendFail)
            {
                ResendMessage();
            }
            else if (Status == MessageStatus.SendSuccess || Status == MessageStatus.ReceiveSuccess)
            {
				// Only these two statuses open the record; Sending and the other statuses do
				// nothing on touch.
				var content = new ShareExamRecordMessageParameter(null, ExamRecordId, PatientName, OrganizationName,
                    TerminalName);
                if (PlatformManager.LoginSource == LoginSource.MobileDevice)
                {
                    // On mobile devices the share page view model is used; elsewhere
                    // ExamRecordInfoViewModel is shown under the same interface, with the third
                    // argument false instead of true.
                    uiManager.ShowPageAsync<IShareExamRecordPageViewModel>(new ShareExamRecordPageViewModel(content), false, true, null);
                }
                else
                {
					uiManager.ShowPageAsync<IShareExamRecordPageViewModel>(new ExamRecordInfoViewModel(content), false, false, null);
                }
            }
        }

        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            // If parsing failed in the constructor, the resent parameter carries four nulls.
            return new ExamRecordMessageParameter(messageId, chatTableId, ExamRecordId, PatientName, OrganizationName, TerminalName);
        }
    }
}
