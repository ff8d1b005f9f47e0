/*
 * Reply carrying the carotid storage server URL as a single string under the StorageServerUrl tag;
 * Convert maps a received Message onto it.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Carotid
{
    [MessageClass(CarotidTagId.GetCarotidStorageUrlResult)]
    internal class GetCarotidStorageUrlResult:DictionaryMessage
    {
        [MessageMember(CarotidTagId.StorageServerUrl)]
        public string StorageServerUrl { get; set; }

        public static GetCarotidStorageUrlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetCarotidStorageUrlResult>(message);
        }
    }
}
