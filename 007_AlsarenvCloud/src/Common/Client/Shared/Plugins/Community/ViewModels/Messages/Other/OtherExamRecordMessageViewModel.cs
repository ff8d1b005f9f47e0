/*
 * Shows an exam record that another user shared in chat and opens it on touch. The constructor
 * splits the parsed content on ';' into record id, patient name, organization name and terminal
 * name. OnTouch refuses to open while a call is active on a mobile login. Otherwise it opens a
 * page built from those four values: a share page on mobile, and an info page on other logins.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other
{
    /// <summary>
    /// 其它人体检报告聊天记录ViewModel。
    /// </summary>
    class OtherExamRecordMessageViewModel : UserMessageBaseViewModel, IExamRecordMessageViewModel
    {
        /// <summary>
        /// 检查记录Id。
        /// </summary>
        public string ExamRecordId { get; }
        /// <summary>
        /// 受检者姓名。
        /// </summary>
        public string PatientName { get; }
        /// <summary>
        /// 机构名称。
        /// </summary>
        public string OrganizationName { get; }
        /// <summary>
        /// 设备名称。
        /// </summary>
        public string TerminalName { get; }
        /// <summary>
        /// 初始化<see cref="OtherExamRecordMessageViewModel"></see>。
        /// </summary>
        /// <param name="message">本地存储的聊天消息。</param>
        /// <param name="userId">用户Id。</param>
        /// <param name="userName">用户姓名。</param>
        /// <param name="userAvatar">用户头像。</param>
        public OtherExamRecordMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar)
            : base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            if (ExamRecordMessageParameter.TryParseContent(message.Content, out string content))
            {
                var contents = content.Split(';');
                // Exactly four fields are required, for example "id;patient;org;terminal". With
                // three or five fields, or if parsing fails, all four properties stay null and are
                // passed on as null.
                if (contents.Length == 4)
                {
                    ExamRecordId = contents[0];
                    PatientName = contents[1];
                    OrganizationName = contents[2];
                    TerminalName = contents[3];
                }
            }
        }

        protected override void OnTouch(object obj)
        {
            // Managers are looked up on each touch rather than held in fields.
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var currentLiveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            // 判断是否有应用端是否存在的视频或者语音正在聊天
            if (currentLiveTalkingManager.CurrentLiveTalking != null && platformManager.LoginSource == LoginSource.MobileDevice)
            {
                // The hint names the active call type: speech when the mode is Speech, video for
                // any other mode.
                var msg = currentLiveTalkingManager.CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech ?
                                "SpeechChatingInProgress" : "VideoChatingInProgress";
                uiManager.ShowHintMessage(msg);
            }
            else
            {
                // The first argument is passed as null; the other four come from the parsed
                // content.
                var shareParameter = new ShareExamRecordMessageParameter(null, this.ExamRecordId, this.PatientName, this.OrganizationName, this.TerminalName);
                // Mobile logins get the share page and other logins get the info page; both are
                // shown under IShareExamRecordPageViewModel, with a different third flag.
                if (platformManager.LoginSource == LoginSource.MobileDevice)
                {
                    uiManager.ShowPageAsync<IShareExamRecordPageViewModel>(new ShareExamRecordPageViewModel(shareParameter), false, true, null);
                }
                else
                {
                    uiManager.ShowPageAsync<IShareExamRecordPageViewModel>(new ExamRecordInfoViewModel(shareParameter), false, false, null);
                }
            }
        }
    }
}
