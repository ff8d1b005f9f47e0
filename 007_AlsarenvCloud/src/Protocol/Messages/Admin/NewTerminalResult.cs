/*
 * Result message for a newly created terminal that carries only its TerminalId; Convert gets it
 * from a received Message through the inherited ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.NewTerminalResult)]
    internal class NewTerminalResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.TerminalId)]
        public String TerminalId { get; set; }

        public static NewTerminalResult Convert(Message message)
        {
            return ConvertToMessage<NewTerminalResult>(message);
        }
    }
}
