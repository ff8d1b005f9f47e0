using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    /// <summary>
    /// Reads a chat message's content prefix (MessageContentKey): received messages start with the
    /// plain key (TEXT:), the user's own with SEND (SENDTEXT:), notes to oneself with SENDSELF.
    /// </summary>
    internal class MessageCategoryHelper
    {
        // Longest prefixes first, so SENDSELFIMAGE: is not taken for SENDIMAGE: or IMAGE:.
        private static readonly List<KeyValuePair<string, MessageCategory>> Categories = new Dictionary<string, MessageCategory>
        {
            { MessageContentKey.SendSelfImageMessagePrefix, MessageCategory.SelfImage },
            { MessageContentKey.SendSelfAudioMessagePrefix, MessageCategory.SelfAudio },
            { MessageContentKey.SendSelfVideoMessagePrefix, MessageCategory.SelfVideo },
            { MessageContentKey.SendRTCLiveTalkingMessagePrefix, MessageCategory.MyRTCLiveTalking },
            { MessageContentKey.SendLiveTalkingMessagePrefix, MessageCategory.MyLiveTalking },
            { MessageContentKey.SendLiveVideoMessagePrefix, MessageCategory.MyLive },
            { MessageContentKey.SendExamRecordMessagePrefix, MessageCategory.MyExamRecord },
            { MessageContentKey.SendImageMessagePrefix, MessageCategory.MyImage },
            { MessageContentKey.SendAudioMessagePrefix, MessageCategory.MyAudio },
            { MessageContentKey.SendVideoMessagePrefix, MessageCategory.MyVideo },
            { MessageContentKey.SendTextMessagePrefix, MessageCategory.MyText },
            { MessageContentKey.RTCLiveTalkingMessagePrefix, MessageCategory.OtherRTCLiveTalking },
            { MessageContentKey.LiveTalkingMessagePrefix, MessageCategory.OtherLiveTalking },
            { MessageContentKey.LiveVideoMessagePrefix, MessageCategory.OtherLive },
            { MessageContentKey.ExamRecordMessagePrefix, MessageCategory.OtherExamRecord },
            { MessageContentKey.ImageMessagePrefix, MessageCategory.OtherImage },
            { MessageContentKey.AudioMessagePrefix, MessageCategory.OtherAudio },
            { MessageContentKey.VideoMessagePrefix, MessageCategory.OtherVideo },
            { MessageContentKey.TextMessagePrefix, MessageCategory.OtherText },
        }.OrderByDescending(c => c.Key.Length).ToList();

        /// <summary>
        /// Content with no known prefix (system and locale-key notes) is a system message.
        /// </summary>
        public MessageCategory GetMessageCategory(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return MessageCategory.System;
            }

            foreach (var category in Categories)
            {
                if (content.StartsWith(category.Key, StringComparison.Ordinal))
                {
                    return category.Value;
                }
            }

            return MessageCategory.System;
        }

        /// <summary>
        /// The line the chat list shows for a message: the text itself, a translated locale key,
        /// or the translated kind of the message in brackets.
        /// </summary>
        public string ParseMessageSummary(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }

            if (TextMessageParameter.TryParseContent(content, out var text))
            {
                return text;
            }

            if (content.StartsWith(MessageContentKey.LocaleKeyPrefix, StringComparison.Ordinal))
            {
                return TranslateHelper.Translate(content.Substring(MessageContentKey.LocaleKeyPrefix.Length));
            }

            if (content.StartsWith(MessageContentKey.SystemMessagePrefix, StringComparison.Ordinal))
            {
                return content.Substring(MessageContentKey.SystemMessagePrefix.Length);
            }

            var kind = GetMessageCategory(content).ToString();
            foreach (var side in new[] { "My", "Other", "Self" })
            {
                if (kind.StartsWith(side, StringComparison.Ordinal))
                {
                    kind = kind.Substring(side.Length);
                    break;
                }
            }

            return $"[{TranslateHelper.Translate(kind)}]";
        }
    }
}
