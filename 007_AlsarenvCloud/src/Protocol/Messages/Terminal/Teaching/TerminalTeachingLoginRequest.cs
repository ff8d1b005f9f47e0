/*
 * Client request sending a terminal id with a user name and password. It uses teaching tag ids,
 * not the LoginTagId tags of the ordinary terminal login. Convert rebuilds it from a received
 * Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
    [MessageClass(TerminalTeachingTagId.TerminalTeachingLoginRequest)]
    class TerminalTeachingLoginRequest : ClientRequestMessage
    {
        [MessageMember(TerminalTeachingTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(TerminalTeachingTagId.UserName)]
        public string Name { get; set; }

        [MessageMember(TerminalTeachingTagId.UserPassword)]
        public string Password { get; set; }

        public static TerminalTeachingLoginRequest Convert(Message message) => ConvertToMessage<TerminalTeachingLoginRequest>(message);
    }
}
