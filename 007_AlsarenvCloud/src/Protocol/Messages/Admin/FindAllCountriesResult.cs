using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response countries to user.
    /// </summary>
    [MessageClass(AdminTagId.FindAllCountriesResult)]
    class FindAllCountriesResult : DictionaryMessage
    {
        /// <summary>
        /// The countries information.
        /// </summary>
        [MessageListMember(AdminTagId.Countries, AdminTagId.CountryMessage)]
        public IReadOnlyList<CountryMessage> CountryMessages { get; set; }

        /// <summary>
        /// Hides the base Convert. CountryMessages is filled from the Countries list tag, with each
        /// entry keyed by CountryMessage.
        /// </summary>
        public static new FindAllCountriesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllCountriesResult>(message);
        }
    }
}
