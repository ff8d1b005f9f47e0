using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting the cities information which come from the specified country.
    /// </summary>
    [MessageClass(AdminTagId.FindCitiesByCountry)]
    class FindCitiesByCountryRequest : ClientRequestMessage
    {
        /// <summary>
        /// The country identifier.
        /// </summary>
        [MessageMember(AdminTagId.CountryId)]
        public string CountryId { get; set; }

        /// <summary>
        /// CountryId is sent under its own CountryId tag. FindCitiesByProvinceRequest, by contrast,
        /// sends its identifier under the generic Id tag.
        /// </summary>
        public static new FindCitiesByCountryRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCitiesByCountryRequest>(message);
        }
    }
}
