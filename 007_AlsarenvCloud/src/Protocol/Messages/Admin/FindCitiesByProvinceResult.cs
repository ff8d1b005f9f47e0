using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response cities information of the specified province to user.
    /// </summary>
    [MessageClass(AdminTagId.FindCitiesByProvince)]
    class FindCitiesByProvinceResult : DictionaryMessage
    {
        /// <summary>
        /// The cities information.
        /// </summary>
        [MessageListMember(AdminTagId.Cities, AdminTagId.CityMessage)]
        public IReadOnlyList<CityMessage> CityMessages { get; set; }

        /// <summary>
        /// This class is registered under the same FindCitiesByProvince tag as the request.
        /// CityMessages uses the Cities and CityMessage list tags.
        /// </summary>
        public static new FindCitiesByProvinceResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCitiesByProvinceResult>(message);
        }
    }
}
