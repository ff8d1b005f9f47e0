/*
 * Result that declares no members of its own, so its DuplicatedRegistName class tag is all it
 * adds. Convert rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.DuplicatedRegistName)]
    class DuplicatedRegistNameResult : DictionaryMessage
    {
        public static new DuplicatedRegistNameResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DuplicatedRegistNameResult>(message);
        }
    }
}
