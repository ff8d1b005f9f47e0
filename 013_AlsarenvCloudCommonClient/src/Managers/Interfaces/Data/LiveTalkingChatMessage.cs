/*
 * Live-talking signal carried as a text message: Text is matched against fixed keywords to
 * classify the request, and ParseLiveTalkingMessage reads session fields from Content. The
 * constructor takes IAccountManager from AppManager.Instance, which must be ready first. Parsing
 * then compares that manager's current account id with the host id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 直播聊天消息
    /// </summary>
    public class LiveTalkingChatMessage : TextMessage
    {
        private readonly List<string> _cancelRequestTexts = new List<string>()
        {
            "HasCancelled",
            "TalkTime",
            "Rejected",
            "NoResponding"
        };

        private readonly IAccountManager _accountManager;

        public bool IsStartLiveTalkingRequest => Text == "Start";

        /// <summary>
        /// Uses a substring match, so any Text that contains one of the four words counts as a
        /// cancel.
        /// </summary>
        public bool IsCancelLiveTalkingRequest => _cancelRequestTexts.Any(Text.Contains);

        public bool IsAcceptLiveTalkingRequest => Text == "Accept";

        public bool IsStartLiveTalkingFailed => Text == "IsBusy" || Text == "AlreadyStarted";

        public LiveTalkingChatMessage(string id, string tableId, string senderId, string content, string text,
            DateTime time, bool isFromSelf) :
            base(id, tableId, senderId, content, text, time, isFromSelf)
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
        }

        public LiveTalkingInfo ParseLiveTalkingMessage()
        {
            // Trace: Content "P:a;h;c;Video;n4;i5;n6;i7" gives the first section "P:a". Its last
            // colon is at index 1, so the remainder "a;h;c;Video;n4;i5;n6;i7" is read. With no
            // colon, the index is -1 and all of Content is used.
            var firstSection = Content.Split(';').FirstOrDefault();
            if (string.IsNullOrEmpty(firstSection))
                return null;
            var firstUnderScorePosition = firstSection.LastIndexOf(":", StringComparison.CurrentCultureIgnoreCase);
            var secondSection = Content.Substring(firstUnderScorePosition + 1);
            if (string.IsNullOrEmpty(secondSection))
                return null;
            var sections = secondSection.Split(';');
            // Fewer than eight fields returns null; eight or more are read by position.
            if (sections.Length >= 8)
            {
                var talkingSessionId = sections[0];
                var hostId = sections[1];
                var liveTalkingId = sections[2];
                // Any mode other than Video is read as Speech.
                var talkingMode = sections[3] == LiveTalkingMode.Video.ToString()
                    ? LiveTalkingMode.Video
                    : LiveTalkingMode.Speech;
                // If the current account is the host, sections 4 and 7 supply the name and
                // address; otherwise sections 6 and 5 do.
                var name = hostId == _accountManager.CurrentAccountDetail.Id ? sections[4] : sections[6];
                var clientIp = hostId == _accountManager.CurrentAccountDetail.Id ? sections[7] : sections[5];
                var liveTalkingInfo = new LiveTalkingInfo(talkingSessionId, talkingMode, hostId, liveTalkingId,
                      IsFromSelf, name, clientIp);
                // Only exactly nine fields set AnsweredSource; ten or more leave it unset.
                if (sections.Length == 9)
                {
                    //兼容老的
                    var terminalType =
                        sections[8] == "PersonalComputer" ? LoginSource.PersonalComputer : LoginSource.UnknownDevice;
                    liveTalkingInfo.AnsweredSource = terminalType;
                }

                return liveTalkingInfo;
            }

            return null;
        }


    }
}
