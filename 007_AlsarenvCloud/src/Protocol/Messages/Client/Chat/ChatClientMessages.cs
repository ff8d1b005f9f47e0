using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    /// <summary>
    /// change student speaking state.
    /// </summary>
    [MessageClass(ChatTagId.ChangeStudentSpeakingState)]
    public class ChangeStudentSpeakingState : ClientRequestMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.SpeakingState)]
        public SpeakingState SpeakingState { get; set; }

        [MessageListMember(ChatTagId.MemberIds, ChatTagId.MemberIdsItem)]
        public List<string> MemberIds { get; set; }

        public static ChangeStudentSpeakingState Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeStudentSpeakingState>(message);
        }
    }
}
