using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting the cities information which come from the specified province.
    /// </summary>
    [MessageClass(AdminTagId.FindCitiesByProvince)]
    class FindCitiesByProvinceRequest : ClientRequestMessage
    {
        /// <summary>
        /// The province identifier.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string ProvinceId { get; set; }

        /// <summary>
        /// The province identifier is sent under the generic Id tag. This request shares the
        /// FindCitiesByProvince class tag with its result.
        /// </summary>
        public static new FindCitiesByProvinceRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCitiesByProvinceRequest>(message);
        }
    }
}
