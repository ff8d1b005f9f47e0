/*
 * Pairs a request that names one user with a result that carries that user's applications as
 * ApplicationInfoMessage items. Each class gets its typed instance from a generic Message through
 * its own Convert.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserApplications)]
    internal class FindUserApplicationsRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        public static FindUserApplicationsRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserApplicationsRequest>(message);
        }
    }

    /// <summary>
    /// The result uses the same class tag, AdminTagId.FindUserApplications, as the request above.
    /// </summary>
    [MessageClass(AdminTagId.FindUserApplications)]
    internal class FindUserApplicationsResult : DictionaryMessage
    {
        /// <summary>
        /// Applications tags the list as a whole, and Application tags each ApplicationInfoMessage
        /// item inside it.
        /// </summary>
        [MessageListMember(AdminTagId.Applications, AdminTagId.Application)]
        public IReadOnlyList<ApplicationInfoMessage> ApplicationMessages { get; set; }

        public static FindUserApplicationsResult Convert(Message message)
        {
            return ConvertToMessage<FindUserApplicationsResult>(message);
        }
    }
}
