/*
 * Request with no fields, identified only by its class tag. Convert maps a generic Message onto it
 * through the base helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.FindApiStorageServerRequest)]
    class FindApiStorageServerRequest : DictionaryMessage
    {
        public static FindApiStorageServerRequest Convert(Message message)
        {
            return ConvertToMessage<FindApiStorageServerRequest>(message);
        }
    }
}
