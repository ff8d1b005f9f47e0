/*
 * Result carrying one storage server URL string.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.FindApiStorageServerResult)]
    class FindApiStorageServerResult : DictionaryMessage
    {
        /// <summary>
        /// The URL is bound to an AdminTagId tag, while the class tag comes from APITagId.
        /// </summary>
        [MessageMember(AdminTagId.StorageServerUrl)]
        public string ServerUrl { get; set; }

        public static FindApiStorageServerResult Convert(Message message)
        {
            return ConvertToMessage<FindApiStorageServerResult>(message);
        }
    }
}
