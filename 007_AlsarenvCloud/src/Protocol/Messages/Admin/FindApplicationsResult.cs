using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response applications to user.
    /// </summary>
    [MessageClass(AdminTagId.FindApplications)]
    class FindApplicationsResult : DictionaryMessage
    {
        /// <summary>
        /// The application information.
        /// </summary>
        [MessageListMember(AdminTagId.Applications, AdminTagId.Application)]
        public IReadOnlyList<ApplicationInfoMessage> ApplicationMessages { get; set; }

        /// <summary>
        /// This class is registered under the same FindApplications tag as the request.
        /// ApplicationMessages uses the Applications and Application list tags.
        /// </summary>
        public static new FindApplicationsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindApplicationsResult>(message);
        }
    }
}
