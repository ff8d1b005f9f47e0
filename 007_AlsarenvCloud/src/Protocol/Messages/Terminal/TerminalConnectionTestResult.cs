/*
 * Carries one RequriedUsVersion string under a login tag id, in an internal DictionaryMessage.
 * Convert rebuilds the typed message from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(LoginTagId.TerminalConnectionTestResult)]
    internal class TerminalConnectionTestResult : DictionaryMessage
    {
        [MessageMember(LoginTagId.RequriedUsVersion)]
        public string RequriedUsVersion { get; set; }

        public static TerminalConnectionTestResult Convert(Message message) => ConvertToMessage<TerminalConnectionTestResult>(message);
    }
}
