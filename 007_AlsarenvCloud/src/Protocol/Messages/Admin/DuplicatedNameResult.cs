using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// The category is sent as a raw int, so its values are not checked on the client.
    /// </summary>
    [MessageClass(AdminTagId.DuplicatedNameResult)]
    class DuplicatedNameResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.DuplicatedNameType)]
        public int DuplicatedNameCategory { get; set; }

        public static new DuplicatedNameResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DuplicatedNameResult>(message);
        }
    }
}
