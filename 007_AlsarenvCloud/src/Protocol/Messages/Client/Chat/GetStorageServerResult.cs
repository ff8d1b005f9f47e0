/*
 * Reply carrying the storage server URL; the ServerUrl property is bound to the StorageServerUrl
 * tag, and Convert maps a received Message onto it.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetStorageServerResult)]
    internal class GetStorageServerResult : DictionaryMessage
    {
        [MessageMember(ChatTagId.StorageServerUrl)]
        public string ServerUrl { get; set; }

        public static GetStorageServerResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetStorageServerResult>(message);
        }
    }
}
