/*
 * Interprets a text chat message as a live-talk signal. Text is matched against fixed keywords to
 * tell start, accept, cancel and failure messages apart, and ParseLiveTalkingMessage splits
 * Content into call details, choosing the other party's id and name relative to the signed-in
 * account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LiveTalkingChatMessage : TextMessage
    {
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// Matched by substring rather than equality, so any Text containing one of these words
        /// counts as a cancel.
        /// </summary>
        private readonly List<string> _cancelRequestTexts = new List<string>
            {"HasCancelled", "TalkTime", "Rejected", "NoResponding"};

        public LiveTalkingChatMessage(string id, string tableId, string senderId, string content, string text,
            DateTime time, bool isFromSelf) : base(id, tableId, senderId, content, text, time, isFromSelf)
        {
            // Resolved once at construction from the app-wide manager registry; parsing later
            // reads the current account from it.
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
        }

        public bool IsStartLiveTalkingRequest => Text == "Start";

        public bool IsCancelLiveTalkingRequest => _cancelRequestTexts.Any(Text.Contains);

        public bool IsAcceptLiveTalkingRequest => Text == "Accept";

        public bool IsStartLiveTalkingFailed => Text == "IsBusy" || Text == "AlreadyStarted";

        public LiveTalkingInfo ParseLiveTalkingMessage()
        {
            // Takes the first ';'-separated segment and finds its last colon, then keeps
            // everything after that colon in the whole Content; "x:a;b;c" becomes "a;b;c", and
            // with no colon the index is -1 so all of Content is kept.
            var matchedString = Content.Split(';').FirstOrDefault();
            if (string.IsNullOrEmpty(matchedString))
            {
                return null;
            }

            var index = matchedString.LastIndexOf(":", StringComparison.CurrentCultureIgnoreCase);
            var finalString = Content.Substring(index + 1);
            if (string.IsNullOrEmpty(finalString))
            {
                return null;
            }

            var strArray = finalString.Split(';');

            // Needs at least eight fields: id, initiator, receiver, mode, then fields 4 to 7 from
            // which the counterpart is picked.
            if (strArray.Length >= 8)
            {
                var liveTalkingId = strArray[0];
                var initiatorId = strArray[1];
                var receiverId = strArray[2];

                // Any mode text other than the name of Speech falls back to VideoSpeech.
                var mode = strArray[3] == Alsaren.vCloud.Protocol.Messages.Client.LiveTalking.LiveTalkingMode.Speech.ToString()
                    ? Alsaren.vCloud.Protocol.Messages.Client.LiveTalking.LiveTalkingMode.Speech
                    : Alsaren.vCloud.Protocol.Messages.Client.LiveTalking.LiveTalkingMode.VideoSpeech;

                // When the current account started the call, the counterpart id and name come from
                // fields 4 and 7, otherwise from fields 6 and 5.
                var relativeId = initiatorId == _accountManager.CurrentAccountDetail.Id ? strArray[4] : strArray[6];
                var relativeName = initiatorId == _accountManager.CurrentAccountDetail.Id ? strArray[7] : strArray[5];

                var liveTalkingInfo = new LiveTalkingInfo(liveTalkingId, mode, initiatorId, receiverId, IsFromSelf,
                    relativeId, relativeName);

                // The answering source is read only when there are exactly nine fields:
                // "PersonalComputer" maps to desktop, any other text to mobile; with ten or more
                // it is left unset.
                if (strArray.Length == 9)
                {
                    var answeredLoginSource = strArray[8] == "PersonalComputer"
                        ? Protocol.Infrastructures.LoginSource.DesktopApp
                        : Protocol.Infrastructures.LoginSource.MobileApp;

                    liveTalkingInfo.AnsweredSource = answeredLoginSource;
                }

                return liveTalkingInfo;
            }

            // Fewer than eight fields yields null, as does an empty first segment or empty tail.
            return null;
        }
    }
}
