/*
 * Request to start a live talk, carrying an id and the full LiveTalkingMessage under
 * LiveTalkingTagId keys.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    [MessageClass(LiveTalkingTagId.StartLiveTalkingRequest)]
    public class StartLiveTalkingRequest : ClientRequestMessage
    {
        /// <summary>
        /// The property is named Id here but stored under the ApplyId tag, the key that
        /// StartLiveTalkingNotification exposes as ApplyId.
        /// </summary>
        [MessageMember(LiveTalkingTagId.ApplyId)]
        public string Id { get; set; }

        [MessageMember(LiveTalkingTagId.LiveTalkingMessage)]
        public LiveTalkingMessage LiveTalkingMessage { get; set; }

        static public StartLiveTalkingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartLiveTalkingRequest>(message);
        }
    }
}
