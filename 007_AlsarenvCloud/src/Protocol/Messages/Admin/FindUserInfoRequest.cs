/*
 * Declares a request for one user's information, keyed by UserId. Convert produces the typed
 * request from a generic Message through the inherited ConvertToMessage helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserInfo)]
    internal class FindUserInfoRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserInfoRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserInfoRequest>(message);
        }
    }
}
