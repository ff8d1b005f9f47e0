/*
 * Client request with no members that asks for the storage server URL; like the carotid URL
 * request it carries only its tag, but it derives from ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetStorageServer)]
    internal class GetStorageServerRequest : ClientRequestMessage
    {
        public static GetStorageServerRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetStorageServerRequest>(message);
        }
    }
}
