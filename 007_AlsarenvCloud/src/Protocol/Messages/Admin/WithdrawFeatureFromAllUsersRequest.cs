/*
 * Request to withdraw one feature from all users for the admin given by AdminId; Convert gets it
 * from a received Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.WithdrawFeatureFromAllUsersRequest)]
    class WithdrawFeatureFromAllUsersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// FeatureId is bound to the ApplicationId tag, not to a feature tag.
        /// </summary>
        [MessageMember(AdminTagId.ApplicationId)]
        public string FeatureId { get; set; }

        public static WithdrawFeatureFromAllUsersRequest Convert(Message message)
        {
            return ConvertToMessage<WithdrawFeatureFromAllUsersRequest>(message);
        }
    }
}
