/*
 * Interprets text chat messages that carry live talk signalling. The Is properties classify Text
 * by fixed words, and ParseLiveTalkingMessage turns Content into a fresh LiveTalkingInfo whose
 * camera URLs are empty and whose IsFromSelf copies this message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community.RTCLiveTalking
{
    public class RTCLiveTalkingChatMessage : TextMessage
    {
        private readonly List<string> _cancelRequestTexts = new List<string> {
            "HasCancelled",
            "TalkTime",
            "Rejected",
            "NoResponding"
        };

        private readonly IAccountManager _accountManager;

        public RTCLiveTalkingChatMessage(string id, string tableId, string senderId, string content, string text, System.DateTime time, bool isFromSelf)
            : base(id, tableId, senderId, content, text, time, isFromSelf)
        {
        }

        public bool IsStartLiveTalkingRequest => Text == "Start";

        /// <summary>
        /// True when Text contains any of the four words anywhere, so "TalkTime 00:30" counts as a
        /// cancel, not only exact matches.
        /// </summary>
        public bool IsCancelLiveTalkingRequest => _cancelRequestTexts.Any(Text.Contains);

        public bool IsAcceptLiveTalkingRequest => Text == "Accept";

        public bool IsStartLiveTalkingFailed => Text == "IsBusy" || Text == "AlreadyStarted";

        /// <summary>
        /// Content "Head:t1;s1;r1;Speech" gives first item "Head:t1", last colon at index 4, and
        /// values "t1;s1;r1;Speech", so table t1, sender s1, target r1 and Speech mode. The index
        /// is valid in Content because the first item is its prefix, and with no colon the whole
        /// Content is used. Any fourth value other than Speech means Multimedia, and fewer than
        /// four values return null.
        /// </summary>
        public LiveTalkingInfo ParseLiveTalkingMessage()
        {
            var firstItem = Content.Split(';').FirstOrDefault();
            if (string.IsNullOrEmpty(firstItem))
                return null;

            var valuesIndex = firstItem.LastIndexOf(":", StringComparison.CurrentCultureIgnoreCase);
            var values = Content.Substring((valuesIndex + 1));
            if (string.IsNullOrEmpty(values))
                return null;
            var value = values.Split(';');
            if (value.Length < 4)
                return null;

            var chatTableId = value[0];
            var senderId = value[1];
            var targetId = value[2];
            var liveTalkingMode = value[3] == LiveTalkingMode.Speech.ToString()
                ? LiveTalkingMode.Speech
                : LiveTalkingMode.Multimedia;
            var rtcLiveTalkInfo = new LiveTalkingInfo(chatTableId, liveTalkingMode, senderId, targetId, IsFromSelf, string.Empty, string.Empty);
            return rtcLiveTalkInfo;
        }
    }
}
