using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response provinces to user.
    /// </summary>
    [MessageClass(AdminTagId.FindProvinces)]
    class FindAllProvincesResult : DictionaryMessage
    {
        /// <summary>
        /// The provinces information.
        /// </summary>
        [MessageListMember(AdminTagId.Provinces, AdminTagId.ProvinceMessage)]
        public IReadOnlyList<ProvinceMessage> ProvinceMessages { get; set; }

        /// <summary>
        /// This class shares the FindProvinces class tag with the request. The caller must pick the
        /// type it wants to convert to.
        /// </summary>
        public static new FindAllProvincesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllProvincesResult>(message);
        }
    }
}
