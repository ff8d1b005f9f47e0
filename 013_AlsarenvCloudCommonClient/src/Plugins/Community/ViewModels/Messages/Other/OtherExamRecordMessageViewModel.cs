/*
 * Shows a received message that shares an exam record. The content parses into text of exactly
 * four ';'-separated fields. Touching the message opens a page for the record, except on Android
 * during a live call, where it shows a hint instead.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    public class OtherExamRecordMessageViewModel : UserMessageBaseViewModel, IExamRecordMessageViewModel
    {
        public string ExamRecordId { get;  }

        public string PatientName { get; }

        public string OrganizationName { get; }

        public string TerminalName { get; }
       
        public OtherExamRecordMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar) :
               base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {

            if (Managers.vCloudClient.ExamRecordMessageParameter.TryParseContent(message.Content, out string text))
            {
                // For example, "r1;p;o;t" gives ExamRecordId r1, PatientName p, OrganizationName o
                // and TerminalName t. Any other count of fields, such as five when a field itself
                // contains ';', leaves all four properties null.
                string[] resultArr = text.Split(';');
                if (resultArr.Length == 4)
                {
                    ExamRecordId = resultArr[0];
                    PatientName = resultArr[1];
                    OrganizationName = resultArr[2];
                    TerminalName = resultArr[3];
                }
                
            }
        }

        protected override void OnTouch(object obj)
        {
            IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            IUIManager _uiManager = AppManager.Instance.GetManager<IUIManager>();
            IChatLiveManager chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            // The live-call block applies only when the login source is Android. On other
            // platforms, the page opens even during a call.
            if (chatLiveManager.IsChatting && platformManager.LoginSource == LoginSource.Android)
            {
                var chatInfo = chatLiveManager.CurrentChatInfo;
                // When CurrentChatInfo is null, the video hint is shown.
                if (chatInfo != null && chatInfo.ChatMode == Protocol.Messages.Client.LiveTalking.LiveTalkingMode.Speech)
                {
                    _uiManager.ShowHintMessage("SpeechChatingInProgress");
                }
                else
                {
                    _uiManager.ShowHintMessage("VideoChatingInProgress");
                }

                return;
            }

            // The first and last constructor arguments are null; only the four parsed fields are
            // carried into the page.
            ShareExamRecordMessageParameter messageParameter = new ShareExamRecordMessageParameter(null, ExamRecordId, PatientName, OrganizationName, TerminalName, null);
            // Android opens a ShareExamRecordPageViewModel. Other platforms open an
            // ExamRecordInfoViewModel under the same interface key, with both extra flags false.
            if (platformManager.LoginSource == LoginSource.Android)
            {
                _uiManager.ShowPageAsync<IShareExamRecordPageViewModel>(new ShareExamRecordPageViewModel(messageParameter));
            }
            else
            {
                _uiManager.ShowPageAsync<IShareExamRecordPageViewModel>(new ExamRecordInfoViewModel(messageParameter), false, false);
            }

        }
    }
}
