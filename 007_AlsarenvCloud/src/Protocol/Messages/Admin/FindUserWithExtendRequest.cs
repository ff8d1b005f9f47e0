/*
 * Declares a request for one user together with extended data, keyed by UserId. Convert produces
 * the typed request from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserWithExtendRequest)]
    internal class FindUserWithExtendRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserWithExtendRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserWithExtendRequest>(message);
        }
    }
}
