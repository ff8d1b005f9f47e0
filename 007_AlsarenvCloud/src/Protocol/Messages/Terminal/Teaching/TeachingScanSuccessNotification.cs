/*
 * Carries a UniqueCode with an account id, an account name and a LoginStatus under teaching tag
 * ids. Its UniqueCode tag is the same one GetTeachingUniqueCodeResult uses, so both read the code
 * under one key.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
    [MessageClass(TerminalTeachingTagId.TeachingScanSuccessNotification)]
    public class TeachingScanSuccessNotification : DictionaryMessage
    {
        [MessageMember(TerminalTeachingTagId.UniqueCode)]
        public string UniqueCode { get; set; }

        [MessageMember(TerminalTeachingTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(TerminalTeachingTagId.AccountName)]
        public string AccountName { get; set; }

        [MessageMember(TerminalTeachingTagId.LoginStatus)]
        public LoginStatus Status { get; set; }

        public static TeachingScanSuccessNotification Convert(Message message) => ConvertToMessage<TeachingScanSuccessNotification>(message);
    }
}
