using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// The category travels as an int; the callers compare it with DuplicatedNameCategory.
    /// </summary>
    [MessageClass(AdminTagId.DuplicatedNameResult)]
    class DuplicatedNameResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.DuplicatedNameType)]
        public DuplicatedNameCategory DuplicatedNameCategory { get; set; }

        public static new DuplicatedNameResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DuplicatedNameResult>(message);
        }
    }
}
