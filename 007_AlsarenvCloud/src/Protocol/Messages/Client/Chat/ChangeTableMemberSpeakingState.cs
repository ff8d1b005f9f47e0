/*
 * Request to change speaking state inside a chat table. It carries the table id, a SpeakingState
 * value, an all-members flag and a member id, each under its own ChatTagId key.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ChangeTableMemberSpeakingState)]
    internal class ChangeTableMemberSpeakingState: ClientRequestMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.SpeakingState)]
        public SpeakingState SpeakingState { get; set; }

        [MessageMember(ChatTagId.IsAllNoSpeaking)]
        public bool IsAllNoSpeaking { get; set; }

        /// <summary>
        /// MemberId and IsAllNoSpeaking are separate tagged fields, so a request may set either of
        /// them or both.
        /// </summary>
        [MessageMember(ChatTagId.ChatMemberId)]
        public string MemberId { get; set; }

        public static ChangeTableMemberSpeakingState Convert(Message message)
        {
            return ConvertToMessage<ChangeTableMemberSpeakingState>(message);
        }
    }
}
