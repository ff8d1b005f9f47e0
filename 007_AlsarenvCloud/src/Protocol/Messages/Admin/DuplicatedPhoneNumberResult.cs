/*
 * Result for a duplicated phone number that reuses the DuplicatedNameType tag and the
 * DuplicatedNameCategory type from DuplicatedNameResult. Convert rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.DuplicatedPhoneNumber)]
    class DuplicatedPhoneNumberResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.DuplicatedNameType)]
        public DuplicatedNameCategory DuplicatedNameCategory { get; set; }

        public static new DuplicatedPhoneNumberResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DuplicatedPhoneNumberResult>(message);
        }
    }
}
