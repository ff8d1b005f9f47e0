/*
 * Reply to a new storage server request; it adds no members, keeping only the base
 * DictionaryMessage content and a typed Convert.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewStorageServerResult)]
    class NewStorageServerResult : DictionaryMessage
    {
        public new static NewStorageServerResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewStorageServerResult>(message);
        }
    }
}
