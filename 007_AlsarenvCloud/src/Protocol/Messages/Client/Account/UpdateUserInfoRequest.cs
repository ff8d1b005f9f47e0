/*
 * Client request wrapping one nested UserMessage under the UserInfo tag, which is also
 * UserMessage's own class tag. The user's fields travel inside that nested message.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;


namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.UpdateUserInfo)]
    class UpdateUserInfoRequest : ClientRequestMessage
    {
        [MessageMember(AccountTagId.UserInfo)]
        public UserMessage User { set; get; }

        public static UpdateUserInfoRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateUserInfoRequest>(message);
        }
    }
}
