using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response cities information of the specified country to user.
    /// </summary>
    [MessageClass(AdminTagId.FindCitiesByCountryResult)]
    class FindCitiesByCountryResult : DictionaryMessage
    {
        /// <summary>
        /// The cities information.
        /// </summary>
        [MessageListMember(AdminTagId.Cities, AdminTagId.CityMessage)]
        public IReadOnlyList<CityMessage> CityMessages { get; set; }

        /// <summary>
        /// Hides the base Convert. It uses the same Cities and CityMessage list tags as
        /// FindCitiesByProvinceResult, so the two results decode identically.
        /// </summary>
        public static new FindCitiesByCountryResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCitiesByCountryResult>(message);
        }
    }
}
