/*
 * Declares the reply that carries a single UserInfoMessage under the UserInfo tag. Convert turns a
 * received Message into this typed result.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserInfoResult)]
    internal class FindUserInfoResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.UserInfo)]
        public UserInfoMessage UserInfoMessage { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserInfoResult Convert(Message message)
        {
            return ConvertToMessage<FindUserInfoResult>(message);
        }
    }
}
