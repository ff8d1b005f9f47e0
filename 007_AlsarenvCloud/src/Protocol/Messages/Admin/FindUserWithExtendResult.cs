/*
 * Declares the reply that carries a user with extended data as a UserWithExtendMessage. Convert
 * builds the typed result from a received Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserWithExtendResult)]
    internal class FindUserWithExtendResult : DictionaryMessage
    {
        /// <summary>
        /// The property is named UserInfoMessage but holds a UserWithExtendMessage under the
        /// UserInfoWithExtend tag.
        /// </summary>
        [MessageMember(AdminTagId.UserInfoWithExtend)]
        public UserWithExtendMessage UserInfoMessage { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserWithExtendResult Convert(Message message)
        {
            return ConvertToMessage<FindUserWithExtendResult>(message);
        }
    }
}
