/*
 * Request with no members that asks for the carotid storage URL; its MessageClass tag alone
 * identifies it, and it derives from DictionaryMessage rather than ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Carotid
{
    [MessageClass(CarotidTagId.GetCarotidStorageUrl)]
    internal class GetCarotidStorageUrlRequest:DictionaryMessage
    {
        public static GetCarotidStorageUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetCarotidStorageUrlRequest>(message);
        }
    }
}
