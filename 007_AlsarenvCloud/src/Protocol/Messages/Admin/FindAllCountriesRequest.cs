using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all country.
    /// </summary>
    [MessageClass(AdminTagId.FindAllCountries)]
    class FindAllCountriesRequest : ClientRequestMessage
    {
        /// <summary>
        /// Builds a typed request from a received message. The request carries no fields beyond
        /// those inherited from ClientRequestMessage.
        /// </summary>
        public static FindAllCountriesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllCountriesRequest>(message);
        }
    }
}
