/*
 * Carries one AccountId under its own class tag, with no terminal or user fields. Convert rebuilds
 * the typed message from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
    [MessageClass(TerminalTeachingTagId.TeachingAccountReplacedNotification)]
    class TeachingAccountReplacedNotification : DictionaryMessage
    {
        [MessageMember(TerminalTeachingTagId.AccountId)]
        public string AccountId { get; set; }
        public static TeachingAccountReplacedNotification Convert(Message message) => ConvertToMessage<TeachingAccountReplacedNotification>(message);
    }
}
