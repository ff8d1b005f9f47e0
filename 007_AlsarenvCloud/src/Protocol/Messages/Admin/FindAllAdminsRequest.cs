using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all administrators.
    /// </summary>
    [MessageClass(AdminTagId.FindAllAdminsRequest)]
    class FindAllAdminsRequest : ClientRequestMessage
    {
        /// <summary>
        /// Builds a typed request from a received message by handing it to
        /// DictionaryMessage.ConvertToMessage. The request adds no members of its own.
        /// </summary>
        public static FindAllAdminsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllAdminsRequest>(message);
        }
    }
}
