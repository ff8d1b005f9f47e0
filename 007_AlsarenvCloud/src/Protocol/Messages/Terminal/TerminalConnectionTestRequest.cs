/*
 * Sends one name, held in TerminalName but tagged with LoginTagId.UserName, so it shares that key
 * with the Name of the login requests.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(LoginTagId.TerminalConnectionTestRequest)]
    class TerminalConnectionTestRequest : DictionaryMessage
    {
        [MessageMember(LoginTagId.UserName)]
        public string TerminalName { get; set; }

        public static TerminalConnectionTestRequest Convert(Message message) => ConvertToMessage<TerminalConnectionTestRequest>(message);
    }
}
