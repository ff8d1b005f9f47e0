/*
 * Request carrying a terminal's Id and its new Password under the ChangeTerminalPassword class
 * tag. Convert rebuilds it from a Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeTerminalPassword)]
    class ChangeTerminalPasswordRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Password)]
        public string Password { get; set; }

        public static new ChangeTerminalPasswordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeTerminalPasswordRequest>(message);
        }
    }
}
