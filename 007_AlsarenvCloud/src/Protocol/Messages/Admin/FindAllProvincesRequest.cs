using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all provinces.
    /// </summary>
    [MessageClass(AdminTagId.FindProvinces)]
    class FindAllProvincesRequest : ClientRequestMessage
    {
        /// <summary>
        /// This class is registered under AdminTagId.FindProvinces, the same tag that
        /// FindAllProvincesResult uses. Renaming either tag affects both classes.
        /// </summary>
        public static FindAllProvincesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllProvincesRequest>(message);
        }
    }
}
